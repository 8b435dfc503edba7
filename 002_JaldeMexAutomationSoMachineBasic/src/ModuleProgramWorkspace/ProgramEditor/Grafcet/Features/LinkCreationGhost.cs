using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Link;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Features
{
    /// <summary>
    /// The preview (ghost) of a link being drawn: ghost parts that the linking tool adds to the
    /// presenter while the pointer is over a valid target, and removes again.
    /// </summary>
    public class LinkCreationGhost : IDisposable
    {
        private readonly GrafcetPresenter _presenter;
        private readonly List<GrafcetNodeViewModel> _ghostNodes = new List<GrafcetNodeViewModel>();
        private readonly List<GrafcetLinkViewModel> _ghostLinks = new List<GrafcetLinkViewModel>();

        public LinkCreationGhost(GrafcetPresenter presenter)
        {
            _presenter = presenter;
        }

        /// <summary>
        /// Builds the ghost of a link from <paramref name="start"/> to <paramref name="end"/>
        /// (Item1: new nodes, Item2: new links), replacing the previous one.
        /// </summary>
        public Tuple<IEnumerable<GrafcetNodeViewModel>, IEnumerable<GrafcetLinkViewModel>> VirtualizeAddition(GrafcetNodeViewModel start, GrafcetNodeViewModel end)
        {
            ResetPreviousAddition();
            var startStep = start.GrafcetElement as GrafcetNodeStep;
            if (startStep != null && end.GrafcetElement is GrafcetNodeStep)
            {
                // A step-to-step link puts a new transition under the first step (AddLinkStep):
                // the ghost shows it, linked to both steps.
                var transition = new GrafcetTransitionNodeViewModel(_presenter, new GrafcetTransition { Row = startStep.Row, Column = startStep.Column }, _presenter) { IsGhostNode = true };
                _ghostNodes.Add(transition);
                AddGhostLink(start, transition);
                AddGhostLink(transition, end);
            }
            else
            {
                AddGhostLink(start, end);
            }
            return Tuple.Create<IEnumerable<GrafcetNodeViewModel>, IEnumerable<GrafcetLinkViewModel>>(_ghostNodes.ToArray(), _ghostLinks.ToArray());
        }

        private void AddGhostLink(GrafcetNodeViewModel start, GrafcetNodeViewModel end)
        {
            var from = new GrafcetPortViewModel(start, end.Column, end);
            var to = new GrafcetPortViewModel(end, start.Column, start);
            _ghostLinks.Add(new GrafcetLinkViewModel(from, to) { IsGhostLink = true });
        }

        /// <summary>
        /// Removes the ghost parts from the presenter.
        /// </summary>
        public void ResetPreviousAddition()
        {
            foreach (GrafcetLinkViewModel link in _ghostLinks)
            {
                link.UnsubscribeEvent();
                _presenter.Links.Remove(link);
            }
            foreach (GrafcetNodeViewModel node in _ghostNodes)
            {
                node.UnsubscribeEvent();
                _presenter.Nodes.Remove(node);
            }
            _ghostLinks.Clear();
            _ghostNodes.Clear();
        }

        public void Dispose()
        {
            ResetPreviousAddition();
        }
    }
}
