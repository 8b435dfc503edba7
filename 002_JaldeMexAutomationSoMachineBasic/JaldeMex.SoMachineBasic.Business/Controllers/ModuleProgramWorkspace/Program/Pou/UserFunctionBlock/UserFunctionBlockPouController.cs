namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunctionBlock
{
    /// <summary>
    /// The controller of a user function block.
    /// </summary>
    public class UserFunctionBlockPouController : IlLadder.IlLadderController
    {
        public UserFunctionBlockPouController(Entities.Program.Pou.UserFunctionBlock.UserFunctionBlockPou pou, Common.CommonCore.UndoRedo.ITransactionManager transactionManager)
            : base(pou, transactionManager)
        {
        }
    }
}
