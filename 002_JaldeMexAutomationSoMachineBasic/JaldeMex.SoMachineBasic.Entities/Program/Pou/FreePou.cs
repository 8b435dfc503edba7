using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou
{
    /// <summary>
    /// A free POU: a subroutine called from the tasks.
    /// </summary>
    public class FreePou : IlLadderPou
    {
        public int SubroutineNumber { get; set; }
    }
}
