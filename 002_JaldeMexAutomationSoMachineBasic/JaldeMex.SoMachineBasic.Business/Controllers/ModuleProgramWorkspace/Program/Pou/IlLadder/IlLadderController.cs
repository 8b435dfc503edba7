namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder
{
    /// <summary>
    /// The controller of an IL/Ladder program organization unit.
    /// </summary>
    public class IlLadderController : PouController
    {
    }
}
