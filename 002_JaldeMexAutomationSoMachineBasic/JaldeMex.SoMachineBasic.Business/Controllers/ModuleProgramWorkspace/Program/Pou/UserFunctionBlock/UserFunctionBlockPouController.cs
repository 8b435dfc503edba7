namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunctionBlock
{
    /// <summary>
    /// The controller of a user function block.
    /// </summary>
    public class UserFunctionBlockPouController : IlLadder.IlLadderController
    {
    }
}
