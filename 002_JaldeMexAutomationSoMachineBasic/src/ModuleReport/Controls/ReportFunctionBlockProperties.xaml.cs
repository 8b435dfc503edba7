/*
 * Shows, inside the control's Grid content, a report properties view for whichever function block
 * is assigned to the BaseObject dependency property. Setting BaseObject reaches OnPropertyChanged,
 * which removes the views added earlier. For a function block, it then asks the registered view
 * factories for a match and appends the view built by the best one. The _fbViews table is the
 * state shared between adding and removing: it maps each added view to its position in the Grid's
 * Children. Views are only added when Content is a Grid.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.Controls
{
    /// <summary>
    /// Interaction logic for ReportFunctionBlockProperties.xaml
    /// </summary>
    public partial class ReportFunctionBlockProperties : UserControl, IComponentConnector
    {
        /// <summary>
        /// Dependency property for <see cref="BaseObject"/>
        /// </summary>
        public static readonly DependencyProperty BaseObjectProperty = DependencyProperty.Register("BaseObject", typeof(BasePlcObject), typeof(ReportFunctionBlockProperties), new UIPropertyMetadata(null));

        /// <summary>
        /// Actual plcObject.
        /// </summary>
        public BasePlcObject BaseObject
        {
            get { return (BasePlcObject)GetValue(BaseObjectProperty); }
            set
            {
                // Going through SetValue lets the change reach OnPropertyChanged, where the shown
                // view is rebuilt.
                SetValue(BaseObjectProperty, value);
            }
        }

        /// <summary>
        /// Hash table of function block views
        /// </summary>
        private readonly Hashtable _fbViews = new Hashtable();

        /// <summary>
        /// Default ctor.
        /// </summary>
        public ReportFunctionBlockProperties()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set DataTemplate from class type of BaseObject.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // The property is matched by its registered name, so changes to other dependency
            // properties on the control leave the views alone.
            if (e.Property.Name == "BaseObject")
            {
                // Clearing BaseObject removes the shown views and leaves the grid without a
                // function block view.
                if (BaseObject == null)
                {
                    RemoveExistingFunctionBlockViews();
                    return;
                }

                var plcObject = BaseObject as IFunctionBlock;
                if (plcObject != null)
                {
                    // Old views are removed before the new one is added, so only the view for the
                    // current block stays in the grid.
                    RemoveExistingFunctionBlockViews();
                    AddFunctionBlockView(BaseObject as IFunctionBlock);
                }
            }
        }

        /// <summary>
        /// Remove from tree all function block views
        /// </summary>
        private void RemoveExistingFunctionBlockViews()
        {
            // Each key is the grid child index saved when its view was added; the table is emptied
            // afterwards so later adds start from a clean map.
            foreach (int index in _fbViews.Keys)
            {
                ((Grid)Content).Children.RemoveAt(index);
            }

            _fbViews.Clear();
        }

        /// <summary>
        /// Add to property the view for the given function block.
        /// </summary>
        /// <param name="functionBlock">The required function block instance.</param>
        private void AddFunctionBlockView(IFunctionBlock functionBlock)
        {
            var index = -1;
            SortedList factories = new SortedList();
            // Each factory scores the block with GetMatch; a negative result means no match, and a
            // non-negative score becomes the sorted key. Two factories returning the same score
            // make SortedList.Add throw.
            foreach (IFunctionBlockViewFactory factory in FunctionBlockViewManager.Instance.Factories)
            {
                if ((index = factory.GetMatch(functionBlock as BasePlcObject)) >= 0)
                {
                    factories.Add(index, factory);
                }
            }

            // With no matching factory, nothing is added.
            if (factories.Count <= 0)
            {
                return;
            }

            IEnumerable<IFunctionBlockViewFactory> list = factories.Values.OfType<IFunctionBlockViewFactory>();
            // SortedList keeps its keys ascending, so reversing and taking the first picks the
            // highest score: with matches scored 0 and 3, the factory scored 3 builds the view.
            IFunctionBlockViewFactory instance = list.Reverse().First();

            IFunctionBlockView view = instance.CreateReportPropertiesView(functionBlock);
            if (view == null)
            {
                return;
            }

            Grid grid = Content as Grid;
            if (grid == null)
            {
                return;
            }

            grid.Children.Add(view.View);
            // The new child is last, so its index is Count - 1; for a grid that already held two
            // children the saved key is 2.
            _fbViews.Add(grid.Children.Count - 1, view); // Save the grid index and the view
        }
    }
}
