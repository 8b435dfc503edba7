using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// Branch mode of the ladder editor: an element placed joined upward gets the vertical link
    /// that closes its parallel branch on its right, shown while it floats and kept when dropped.
    /// </summary>
    public partial class RungController
    {
        private readonly List<LadderElementViewModel> _branchItems = new List<LadderElementViewModel>();

        /// <summary>
        /// Shows the closing link of the element's branch: when the element is joined upward below
        /// the first row, a vertical link joins its right point to the row above, if that cell is
        /// inside the grid and free.
        /// </summary>
        public void UpdateBranch(LadderElementViewModel element)
        {
            RemoveBranch();
            if (element == null || element.Row <= 0 || (element.Connections & Connections.UpperConnected) == 0)
                return;

            int column = element.Column + element.Width;
            if (column >= ColumnCount || LadderElements.Any(e => e != element && e.Row == element.Row && e.Column <= column && column < e.Column + e.Width))
                return;

            var link = LadderElementViewModel.Create(new LadderEntity
            {
                ElementType = ProgramElementTypes.LadderProgramVerticalLink,
                Row = element.Row,
                Column = column,
                Connections = Connections.UpperConnected
            }, this);
            link.IsFloating = true;
            link.BackupPosition = LadderCell.Outside;
            link.IsValidated = false;
            _branchItems.Add(link);
            InsertElement(link);
        }

        /// <summary>Removes the branch items not kept.</summary>
        public void RemoveBranch()
        {
            foreach (var item in _branchItems)
                DetachElement(item);
            _branchItems.Clear();
        }

        /// <summary>Keeps the branch items shown, each as an undoable addition.</summary>
        public void ValidateBranchingItem()
        {
            foreach (var item in _branchItems.ToList())
                ValidateElement(item);
            _branchItems.Clear();
        }

        /// <summary>
        /// Moves an element dragged out of another rung into this one; it floats here until dropped,
        /// and its removal from the other rung can be undone.
        /// </summary>
        public LadderElementViewModel MoveLadderElementBetweenRung(RungController sourceRung, LadderElementViewModel element)
        {
            if (sourceRung != null && sourceRung != this)
                sourceRung.RemoveElement(element);
            var moved = LadderElementViewModel.Create(element.Entity.Clone(), this);
            moved.IsFloating = true;
            moved.BackupPosition = LadderCell.Outside;
            moved.IsValidated = false;
            InsertElement(moved);
            return moved;
        }
    }
}
