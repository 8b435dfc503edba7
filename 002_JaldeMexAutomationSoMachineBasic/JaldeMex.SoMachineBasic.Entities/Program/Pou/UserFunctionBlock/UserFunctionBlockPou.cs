using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock
{
    /// <summary>
    /// A user-defined function block (UDFB) written in rungs.
    /// </summary>
    public class UserFunctionBlockPou : IlLadderPou
    {
        public UserFunctionBlockPou()
            : base(PouType.UserFunctionBlock)
        {
        }
    }
}
