namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    using System.Collections.Generic;
    using System.Linq;
    using Business.Controllers.ModuleProgramWorkspace.Ladder;
    using Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
    using Entities.Program.Pou.IlLadder;

    public partial class LadderPanel
    {
        /// <summary>
        /// Ends the drag of the rung's floating elements on release: new ones (a tool's element, a
        /// block dragged from a grid, an element brought from another rung) are added where they
        /// stand when they fit there and removed otherwise; moved ones go back to their cells when
        /// they stand wrong, and the move is recorded as one undo step.
        /// </summary>
        private void DoDrop()
        {
            if (_rungManager == null)
            {
                return;
            }

            var candidates = _floatingElements ?? new List<LadderElementViewModel> { _floatingElement };
            var floating = candidates.Where(e => e != null && e.IsFloating && _rungManager.LadderElements.Contains(e)).ToList();
            if (floating.Any())
            {
                bool isAdding = floating.Any(e => !e.IsValidated);
                if (isAdding)
                {
                    RungControllerChanges.BeginAddingLadderElements();
                }
                else
                {
                    RungControllerChanges.BeginMovingLadderElements();
                }

                bool placed = _floatingElements == null
                    ? DropFloatingElement()
                    : _rungManager.ValidateItemsPosition(floating, IsSelectionEnabled(), true);

                if (isAdding)
                {
                    var standing = floating.Where(e => _rungManager.LadderElements.Contains(e)).ToList();
                    RungControllerChanges.EndAddingLadderElements(_rungManager.Entity.Id,
                        placed ? standing : new List<LadderElementViewModel>(),
                        placed ? new List<LadderElementViewModel>() : standing);
                }
                else if (_isDragging && _cloneLadderEntities != null)
                {
                    var after = _rungManager.LadderElements.Select(e => new LadderEntity(e.Entity, e.Entity.Id)).ToList();
                    RungControllerChanges.EndMovingLadderElements(_rungManager.Entity.Id, floating, _cloneLadderEntities, after);
                }
                else
                {
                    // A press without a move: nothing to record.
                    RungControllerChanges.EndMovingLadderElements(_rungManager.Entity.Id, floating, null, null);
                }
                _cloneLadderEntities = null;
            }

            ResetFields();
        }
    }
}
