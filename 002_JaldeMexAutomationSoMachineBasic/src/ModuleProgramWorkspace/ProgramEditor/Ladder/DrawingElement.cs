/*
 * Records one ladder cell's view model, its grid row and column, and three connection states:
 * saved, already applied and virtual. It also records whether the cell is virtual.
 * alreadyAppliedConnections defaults to Connections.None. The already-applied state can only be
 * set by the constructor, while every other property stays writable.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder
{
    public class DrawingElement
    {
        public LadderElementViewModel Cell { get; set; }
        
        public bool IsVirtualCell { get; set; }
        
        public Connections SavedConnections { get; set; }
        
        /// <summary>
        /// Private setter: fixed at construction from alreadyAppliedConnections.
        /// </summary>
        public Connections ExistingConnections { get; private set; }
        
        public Connections VirtualConnections { get; set; }
        
        public int Row { get; set; }
        
        public int Column { get; set; }

        public DrawingElement(
            LadderElementViewModel cell,
            bool isVirtualCell,
            Connections newVirtualConnections,
            Connections savedConnectionState,
            int row,
            int column,
            Connections alreadyAppliedConnections = Connections.None)
        {
            this.Cell = cell;
            this.IsVirtualCell = isVirtualCell;
            this.SavedConnections = savedConnectionState;
            this.ExistingConnections = alreadyAppliedConnections;
            this.VirtualConnections = newVirtualConnections;
            this.Row = row;
            this.Column = column;
        }
    }
}
