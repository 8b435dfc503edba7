/*
 * Converts the I/O bus power totals and capacities held by the base consumption controller into
 * heights for a bar graph of fixed size, so a view can bind to ready-made numbers. Each bar value
 * is a whole percentage, computed with integer division, multiplied by the graph size divided by
 * 100. The Line properties place three reference marks at a quarter, a half and three quarters of
 * the graph. Their margins give a Top offset 16 units above each mark. All values are recomputed
 * from the shared consumption object on every read, and nothing is cached.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels
{
    public class ConsumptionPresenter : ConsumptionController, IPresenterConfiguration
    {
        /// <summary>
        /// Fixed at 200 by the constructor. Every graph value scales by _graphSize / 100, which is
        /// 2 here, so a size that is not a multiple of 100 loses its remainder in that division.
        /// </summary>
        private readonly int _graphSize;
        public int GraphSize
        {
            get
            {
                return _graphSize;
            }
        }

        /// <summary>
        /// Quarter mark: with a size of 200 this is 50, so Line2Margin yields a Top of 34.
        /// </summary>
        public int Line2
        {
            get
            {
                return _graphSize / 4;
            }
        }

        public Thickness Line2Margin
        {
            get
            {
                return new Thickness
                {
                    Left = 0,
                    Top = Line2 - 16,
                    Right = 0,
                    Bottom = 0
                };
            }
        }

        /// <summary>
        /// Three-quarter mark: 200 - 50 = 150, so Line3Margin yields a Top of 134.
        /// </summary>
        public int Line3
        {
            get
            {
                return _graphSize - _graphSize / 4;
            }
        }

        public Thickness Line3Margin
        {
            get
            {
                return new Thickness
                {
                    Left = 0,
                    Top = Line3 - 16,
                    Right = 0,
                    Bottom = 0
                };
            }
        }

        /// <summary>
        /// Half mark: 200 - 100 = 100, so Line4Margin yields a Top of 84. Subtracting the truncated
        /// half rounds odd sizes up, so 201 gives 101.
        /// </summary>
        public int Line4
        {
            get
            {
                return _graphSize - _graphSize / 2;
            }
        }

        public Thickness Line4Margin
        {
            get
            {
                return new Thickness
                {
                    Left = 0,
                    Top = Line4 - 16,
                    Right = 0,
                    Bottom = 0
                };
            }
        }

        /// <summary>
        /// Remaining 24 V share. With a consumption of 250 and a capacity of 1000, 25 percent is
        /// used, so 100 - 25 = 75 and 75 * 2 = 150. Together with Consumption24VUsedForGraph (50),
        /// the two bars fill all 200 units. A zero or negative capacity returns 0 instead of
        /// dividing by zero. Consumption above capacity makes the result negative: 1200 of 1000
        /// gives -40.
        /// </summary>
        public int Consumption24VCapaciteForGraph
        {
            get
            {
                return _ioBusConsumption.Power24VCapacities <= 0 ? 0 : (100 - ((_ioBusConsumption.Power24VTotalConsumption * 100) / _ioBusConsumption.Power24VCapacities)) * (_graphSize / 100);
            }
        }

        public int Consumption5VCapaciteForGraph
        {
            get
            {
                return _ioBusConsumption.Power5VCapacities <= 0 ? 0 : (100 - (_ioBusConsumption.Power5VTotalConsumption * 100) / _ioBusConsumption.Power5VCapacities) * (_graphSize / 100);
            }
        }

        /// <summary>
        /// Used 24 V share: 250 of 1000 gives 25 * 2 = 50. Truncation still lets used and remaining
        /// sum to 200: 333 of 1000 gives 33 * 2 = 66 used and 67 * 2 = 134 remaining. Zero
        /// consumption short-circuits to 0, which the formula would also give.
        /// </summary>
        public int Consumption24VUsedForGraph
        {
            get
            {
                return _ioBusConsumption.Power24VTotalConsumption <= 0 || _ioBusConsumption.Power24VCapacities <= 0 ? 0 : (_ioBusConsumption.Power24VTotalConsumption * 100 / _ioBusConsumption.Power24VCapacities) * (_graphSize / 100);
            }
        }

        /// <summary>
        /// Same percentage-times-two formula for the 5 V rail, guarded only against a non-positive
        /// capacity.
        /// </summary>
        public int Consumption5VusedForGraph
        {
            get
            {
                return _ioBusConsumption.Power5VCapacities <= 0 ? 0 : (_ioBusConsumption.Power5VTotalConsumption * 100 / _ioBusConsumption.Power5VCapacities) * (_graphSize / 100);
            }
        }

        /// <summary>
        /// Uses the expander totals and capacities instead of the bus values, so the expander bars
        /// scale independently of the bus bars while sharing the same graph size.
        /// </summary>
        public int ConsumptionExpander5VusedForGraph
        {
            get
            {
                return _ioBusConsumption.ExpanderPower5VCapacities <= 0 ? 0 : (_ioBusConsumption.ExpanderPower5VTotalConsumption * 100 / _ioBusConsumption.ExpanderPower5VCapacities) * (_graphSize / 100);
            }
        }

        public int ConsumptionExpander24VCapaciteForGraph
        {
            get
            {
                return _ioBusConsumption.ExpanderPower24VCapacities <= 0 ? 0 : (100 - ((_ioBusConsumption.ExpanderPower24VTotalConsumption * 100) / _ioBusConsumption.ExpanderPower24VCapacities)) * (_graphSize / 100);
            }
        }

        public int ConsumptionExpander5VCapaciteForGraph
        {
            get
            {
                return _ioBusConsumption.ExpanderPower5VCapacities <= 0 ? 0 : (100 - (_ioBusConsumption.ExpanderPower5VTotalConsumption * 100) / _ioBusConsumption.ExpanderPower5VCapacities) * (_graphSize / 100);
            }
        }

        public int ConsumptionExpander24VUsedForGraph
        {
            get
            {
                return _ioBusConsumption.ExpanderPower24VCapacities <= 0 ? 0 : (_ioBusConsumption.ExpanderPower24VTotalConsumption * 100 / _ioBusConsumption.ExpanderPower24VCapacities) * (_graphSize / 100);
            }
        }

        /// <summary>
        /// The graph size is set only here, so changing 200 moves every mark and bar at once.
        /// </summary>
        public ConsumptionPresenter(IoBusConsumption ioBusConsumption) : base(ioBusConsumption) { _graphSize = 200; }

        /// <summary>
        /// The Command used to Apply any current configuration change.
        /// </summary>
        public ICommand ApplyAllCommand { get { return null; } }

        /// <summary>
        /// The Command used to Cancel.
        /// </summary>
        public ICommand CancelAllCommand { get { return null; } }

        /// <summary>
        /// The Command used to Copy object
        /// </summary>
        public ICommand CopyConfigurationCommand { get { return null; } }

        /// <summary>
        /// The Command used to Paste object
        /// </summary>
        public ICommand PasteConfigurationCommand { get { return null; } }

        /// <summary>
        /// Called to retrieve the plcobject HardwareId.
        /// </summary>
        public string GetSelectedAddress { get { return null; } }

        /// <summary>
        /// None of the three handlers changes any state; they exist to satisfy the presenter
        /// interface.
        /// </summary>
        public void ValidationError(object sender, ValidationErrorEventArgs e)
        {
        }

        public void BindingTargetUpdated(object sender, DataTransferEventArgs e)
        {
        }

        public void BindingSourceUpdated(object sender, DataTransferEventArgs e)
        {
        }
    }
}
