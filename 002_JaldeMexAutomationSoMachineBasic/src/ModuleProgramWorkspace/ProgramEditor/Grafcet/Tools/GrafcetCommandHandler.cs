/*
 * Routes the diagram's cut, copy, paste, delete and edit commands to the Grafcet controller held
 * by the presenter. Selected diagram nodes and links are turned into the Grafcet elements behind
 * their view models. Copy, cut and paste require configuration editing to be allowed, delete is
 * refused while the application context reports a connection, and undo is always disabled. Paste
 * targets the grid cell under the last mouse point in the model. Whenever deletion is refused or
 * carried out, UnlockDeletion resets the presenter's previous-deletion state.
 */
using Northwoods.GoXam;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Link;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using GrafcetNodeViewModel = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes.GrafcetNodeViewModel;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Tools
{
    public class GrafcetCommandHandler : CommandHandler
    {
        #region private fiels

        /// <summary>
        /// Gives access to the Grafcet controller and to the view-model lookup for Grafcet
        /// elements.
        /// </summary>
        readonly GrafcetPresenter _grafcetPresenter;

        #endregion

        #region de/ctors

        public GrafcetCommandHandler(GrafcetPresenter grafcetPresenter)
        {
            this._grafcetPresenter = grafcetPresenter;
        }
        #endregion

        #region can methods

        public override bool CanCut()
        {
            if (!_grafcetPresenter.GrafcetController.ApplicationContext.CanEditConfiguration)
                return false;
            // Needs at least one selected step, and every selected node must pass the controller's
            // CanCopy; a selection with only non-step nodes fails the Any test. The casts assume
            // each selected node's Data is a GrafcetNodeViewModel.
            return (base.CanCut() &&
                    Diagram.SelectedParts.OfType<Node>().Any(node => ((GrafcetNodeViewModel)node.Data).GrafcetElement is GrafcetNodeStep) &&
                    Diagram.SelectedParts.OfType<Node>()
                           .All(node => _grafcetPresenter.GrafcetController.CanCopy(((GrafcetNodeViewModel)node.Data).GrafcetElement)));
        }

        public override bool CanCopy()
        {
            if (!_grafcetPresenter.GrafcetController.ApplicationContext.CanEditConfiguration)
                return false;
            // Uses the same selection rule as CanCut: at least one step, and every node copyable.
            return (base.CanCopy() &&
                    Diagram.SelectedParts.OfType<Node>().Any(node => ((GrafcetNodeViewModel)node.Data).GrafcetElement is GrafcetNodeStep) &&
                    Diagram.SelectedParts.OfType<Node>()
                           .All(node => _grafcetPresenter.GrafcetController.CanCopy(((GrafcetNodeViewModel)node.Data).GrafcetElement)));
        }

        public override bool CanPaste()
        {
            if (!_grafcetPresenter.GrafcetController.ApplicationContext.CanEditConfiguration)
                return false;
            // The target cell comes from the last mouse point, so whether paste is possible
            // depends on where the pointer was last seen over the diagram.
            int column = Business.Controllers.ModuleProgramWorkspace.Grafcet.GrafcetHelper.GetGrafcetColumn(Diagram.LastMousePointInModel);
            int row = Business.Controllers.ModuleProgramWorkspace.Grafcet.GrafcetHelper.GetGrafcetRow(Diagram.LastMousePointInModel);
            return (_grafcetPresenter.GrafcetController.CanPaste(row, column));
        }

        public override bool CanUndo()
        {
            // Undo stays disabled whatever the selection, and the Undo override below does
            // nothing.
            return false;
        }

        public override bool CanDelete()
        {
            // While connected, deletion is refused and the pending deletion state is reset.
            if (_grafcetPresenter.GrafcetController.ApplicationContext.IsConnected)
            {
                UnlockDeletion();
                return false;
            }
            
            if (base.CanDelete())
            {
                // Delete is allowed if any selected node or link carries a Grafcet view model.
                // Otherwise the code falls through to the reset and returns false.
                if (Diagram.SelectedParts.OfType<Node>().Any(node => (node.Data is GrafcetNodeViewModel)))
                    return true;
                if (Diagram.SelectedParts.OfType<Northwoods.GoXam.Link>().Any(link => (link.Data is GrafcetLinkViewModel)))
                    return true;
            }
            UnlockDeletion();
            return false;
        }

        public override bool CanEdit()
        {
            // Edit applies only when the selected node's data is a Grafcet node view model.
            return (Diagram.SelectedNode != null && Diagram.SelectedNode.Data is GrafcetNodeViewModel);
        }
        #endregion

        #region executes methods

        public override void Cut()
        {
            if (Diagram.SelectedParts.OfType<Node>().Any())
            {
                // Selected links are ignored here; only node elements are passed to the
                // controller.
                _grafcetPresenter.GrafcetController.CutElements(Diagram.SelectedParts.OfType<Node>().Select(n => ((GrafcetNodeViewModel)n.Data).GrafcetElement).ToList());
            }
        }

        public override void Copy()
        {
            if (Diagram.SelectedParts.OfType<Node>().Any())
            {
                _grafcetPresenter.GrafcetController.CopyElements(Diagram.SelectedParts.OfType<Node>().Select(n => ((GrafcetNodeViewModel)n.Data).GrafcetElement).ToList());
            }
        }

        public override void Paste()
        {
            int column = Business.Controllers.ModuleProgramWorkspace.Grafcet.GrafcetHelper.GetGrafcetColumn(Diagram.LastMousePointInModel);
            int row = Business.Controllers.ModuleProgramWorkspace.Grafcet.GrafcetHelper.GetGrafcetRow(Diagram.LastMousePointInModel);
            // A null result means nothing was pasted and the selection is left as it was.
            // Otherwise the view model of each pasted element is selected.
            var result = _grafcetPresenter.GrafcetController.PasteElements(row, column);
            if (result != null)
            {
                Diagram.UnselectAll();
                foreach (var grafcetElement in result)
                    Diagram.SelectElement(_grafcetPresenter.GetViewModel(grafcetElement));
            }
        }

        public override void Undo()
        {
        }

        public override void Delete()
        {
            // Nodes take precedence: if any node is selected, selected links are not removed in
            // this call.
            if (Diagram.SelectedParts.OfType<Node>().Any())
            {
                // Filtering on GrafcetNodeViewModel data skips other node kinds instead of failing
                // on the cast.
                var grafcetNodes = Diagram.SelectedParts.OfType<Node>().ToList().Where(node => node.Data is GrafcetNodeViewModel).Select(node => ((GrafcetNodeViewModel)node.Data).GrafcetElement).ToList();
                _grafcetPresenter.GrafcetController.RemoveElements(grafcetNodes);
            }
            else if (Diagram.SelectedParts.OfType<Northwoods.GoXam.Link>().Any())
            {
                // Only the first selected link is removed, by its source and target elements; with
                // two links selected, one of them remains.
                var grafcetLinkVM = Diagram.SelectedParts.OfType<Northwoods.GoXam.Link>().Select(link => link.Data as GrafcetLinkViewModel).FirstOrDefault();
                if (grafcetLinkVM != null)
                    _grafcetPresenter.GrafcetController.RemoveLink(grafcetLinkVM.FromGrafcetNodeViewModel.GrafcetElement, grafcetLinkVM.ToGrafcetNodeViewModel.GrafcetElement);
            }
            // The deletion state is reset after every delete attempt, whichever branch ran.
            UnlockDeletion();
        }


        /// <summary>
        /// Relies on CanEdit having confirmed that the selected node holds a Grafcet node view
        /// model, then turns on EditionMode for it.
        /// </summary>
        public override void Edit()
        {
            ((GrafcetNodeViewModel)Diagram.SelectedNode.Data).EditionMode = true;
        }


        private void UnlockDeletion()
        {
            _grafcetPresenter.ResetPreviousDeletion();
        }

        #endregion
    }
}
