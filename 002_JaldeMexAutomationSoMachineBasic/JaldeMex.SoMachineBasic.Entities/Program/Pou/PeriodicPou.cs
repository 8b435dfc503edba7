using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou
{
    /// <summary>
    /// The IL/Ladder unit run by the FAST (periodic) task: a subroutine assigned to that task.
    /// </summary>
    public class PeriodicPou : Subroutine
    {
    }
}
