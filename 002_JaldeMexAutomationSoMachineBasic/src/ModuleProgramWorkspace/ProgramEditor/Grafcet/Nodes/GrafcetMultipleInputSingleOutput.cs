/*
 * Base view model for grafcet nodes that take many incoming connections and give one outgoing
 * connection. Input ports start as an empty observable list that derived types fill and trim
 * through RemovePort and RemoveAllInputPorts. The single output port is created once in the
 * constructor, with this node as its owner.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes
{
    public abstract class GrafcetMultipleInputSingleOutput : GrafcetNodeWithInternalLinkViewModel, IGrafcetMultipleInputPort, IGrafcetSingleOutputPort
    {
        /// <summary>
        /// Observable, so adding or removing a port raises collection-change notifications for
        /// anything bound to it.
        /// </summary>
        private readonly ObservableCollection<GrafcetPortViewModel> _grafcetInputPortViewModel;
        private readonly GrafcetPortViewModel _grafcetOutputPortViewModel;

        /// <summary>
        /// Gets the grafcet input port view model.
        /// </summary>
        /// <value>The grafcet input port view model.</value>
        public ObservableCollection<GrafcetPortViewModel> GrafcetInputPortViewModel
        {
            get { return _grafcetInputPortViewModel; }
        }

        /// <summary>
        /// Gets the grafcet output port view model.
        /// </summary>
        /// <value>The grafcet output port view model.</value>
        public GrafcetPortViewModel GrafcetOutputPortViewModel
        {
            get { return _grafcetOutputPortViewModel; }
        }

        protected GrafcetMultipleInputSingleOutput(IGrafcetElement grafcetElement, IGrafcetActions grafcetActions, int height)
            : base(grafcetElement, grafcetActions, height)
        {
            _grafcetInputPortViewModel = new ObservableCollection<GrafcetPortViewModel>();
            _grafcetOutputPortViewModel = new GrafcetPortViewModel(this);
        }

        /// <summary>
        /// Recomputes the output port position only when the output port has a parent element.
        /// </summary>
        protected override void ResetPortColumn()
        {
            if (GrafcetOutputPortViewModel != null && GrafcetOutputPortViewModel.ParentElement != null)
            {
                // For a parent that has internal links, the output port's own column is passed;
                // for any other parent, the parent's column is used.
                if (GrafcetOutputPortViewModel.ParentElement is GrafcetNodeWithInternalLinkViewModel)
                {
                    GetOutputPortViewModel(GrafcetOutputPortViewModel.ParentElement, GrafcetOutputPortViewModel.Column, isPortAbove: false);
                }
                else
                {
                    GetOutputPortViewModel(GrafcetOutputPortViewModel.ParentElement, GrafcetOutputPortViewModel.ParentElement.Column, isPortAbove: false);
                }
            }
        }

        protected void RemovePort(IGrafcetElement grafcetElement)
        {
            // Matches by view model rather than by element, so the element is first mapped through
            // the grafcet actions.
            GrafcetNodeViewModel viewModel = _grafcetActions.GetViewModel(grafcetElement);
            // Only the first port with that parent is removed; with no match the list is left
            // unchanged.
            GrafcetPortViewModel inputPort = _grafcetInputPortViewModel.FirstOrDefault(p => p.ParentElement == viewModel);

            if (inputPort != null)
            {
                _grafcetInputPortViewModel.Remove(inputPort);
            }
        }

        protected void RemoveAllInputPorts()
        {
            // Clear raises a single Reset notification rather than one removal per port.
            _grafcetInputPortViewModel.Clear();
        }
    }
}
