namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunction
{
    /// <summary>
    /// The controller of a user function.
    /// </summary>
    public class UserFunctionPouController : IlLadder.IlLadderController
    {
    }
}
