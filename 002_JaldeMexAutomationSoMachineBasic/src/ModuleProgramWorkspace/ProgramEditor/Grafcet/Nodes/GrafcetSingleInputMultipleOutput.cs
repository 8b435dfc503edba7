using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes
{
    /// <summary>
    /// Base of the forks: one incoming port and any number of outgoing ports.
    /// </summary>
    public abstract class GrafcetSingleInputMultipleOutput : GrafcetNodeWithInternalLinkViewModel, IGrafcetSingleInputPort, IGrafcetMultipleOutputPort
    {
        private readonly GrafcetPortViewModel _grafcetInputPortViewModel;
        private readonly ObservableCollection<GrafcetPortViewModel> _grafcetOutputPortViewModel;

        protected GrafcetSingleInputMultipleOutput(IGrafcetElement grafcetElement, IGrafcetActions grafcetActions, int height)
            : base(grafcetElement, grafcetActions, height)
        {
            _grafcetInputPortViewModel = new GrafcetPortViewModel(this);
            _grafcetOutputPortViewModel = new ObservableCollection<GrafcetPortViewModel>();
        }

        /// <summary>
        /// An AND fork is drawn as a double bar, taller than the single bar of an OR fork.
        /// </summary>
        protected GrafcetSingleInputMultipleOutput(IGrafcetElement grafcetElement, IGrafcetActions grafcetActions, GrafcetElementType elementType)
            : this(grafcetElement, grafcetActions, elementType == GrafcetElementType.AndFork ? 8 : 4)
        {
        }

        public GrafcetPortViewModel GrafcetInputPortViewModel
        {
            get { return _grafcetInputPortViewModel; }
        }

        public ObservableCollection<GrafcetPortViewModel> GrafcetOutputPortViewModel
        {
            get { return _grafcetOutputPortViewModel; }
        }

        protected override void ResetPortColumn()
        {
            // Realigns the input port on the element before the fork, once it is linked.
            if (GrafcetInputPortViewModel.ParentElement != null)
            {
                GetInputPortViewModel(GrafcetInputPortViewModel.ParentElement, GrafcetInputPortViewModel.ParentElement.Column, false);
            }
        }

        /// <summary>
        /// Links the output port kept for <paramref name="grafcetElement"/> to that element's input port.
        /// </summary>
        protected void CreateLink(IGrafcetElement grafcetElement)
        {
            GrafcetNodeViewModel next = grafcetElement == null ? null : _grafcetActions.GetViewModel(grafcetElement);
            if (next != null)
            {
                GrafcetPortViewModel outputPort = this.CreateOrUpdatePortColumn(next, next.Column);
                GrafcetPortViewModel inputPort = next.GetInputPortViewModel(this, outputPort.Column, false);
                outputPort.Column = inputPort.Column;
                _grafcetActions.AddLink(outputPort, inputPort);
            }
        }

        /// <summary>
        /// Removes the link to <paramref name="grafcetElement"/> and its output port.
        /// </summary>
        protected void RemoveLink(IGrafcetElement grafcetElement)
        {
            GrafcetNodeViewModel viewModel = grafcetElement == null ? null : _grafcetActions.GetViewModel(grafcetElement);
            GrafcetPortViewModel outputPort = _grafcetOutputPortViewModel.FirstOrDefault(p => p.ParentElement == viewModel);
            if (outputPort != null)
            {
                _grafcetActions.RemoveLink(outputPort);
                _grafcetOutputPortViewModel.Remove(outputPort);
            }
        }

        protected void RemovePort(IGrafcetElement grafcetElement)
        {
            GrafcetNodeViewModel viewModel = _grafcetActions.GetViewModel(grafcetElement);
            GrafcetPortViewModel outputPort = _grafcetOutputPortViewModel.FirstOrDefault(p => p.ParentElement == viewModel);
            if (outputPort != null)
            {
                _grafcetOutputPortViewModel.Remove(outputPort);
            }
        }

        /// <summary>
        /// Removes the link of every output port, and the ports: after a Reset of the element's
        /// targets, the ports are what still knows the links.
        /// </summary>
        protected void RemoveAllLinks()
        {
            foreach (GrafcetPortViewModel outputPort in _grafcetOutputPortViewModel)
            {
                _grafcetActions.RemoveLink(outputPort);
            }

            _grafcetOutputPortViewModel.Clear();
        }
    }
}
