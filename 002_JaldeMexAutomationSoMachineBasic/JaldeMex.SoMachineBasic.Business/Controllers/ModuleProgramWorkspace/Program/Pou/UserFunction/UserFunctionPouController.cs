namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunction
{
    /// <summary>
    /// The controller of a user function.
    /// </summary>
    public class UserFunctionPouController : IlLadder.IlLadderController
    {
        public UserFunctionPouController(Entities.Program.Pou.UserFunction.UserFunctionPou pou, Common.CommonCore.UndoRedo.ITransactionManager transactionManager)
            : base(pou, transactionManager)
        {
        }
    }
}
