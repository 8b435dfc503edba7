using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder
{
    /// <summary>
    /// Where and what to place in a rung's grid.
    /// </summary>
    public class LadderCell
    {
        /// <summary>The backup cell of an element that came from outside the rung.</summary>
        public static LadderCell Outside
        {
            get { return new LadderCell { Row = -1, Column = -1 }; }
        }

        public int Row { get; set; }

        public int Column { get; set; }

        public LadderProgramElement LadderProgramElement { get; set; }

        public Connections Connection { get; set; }
    }
}
