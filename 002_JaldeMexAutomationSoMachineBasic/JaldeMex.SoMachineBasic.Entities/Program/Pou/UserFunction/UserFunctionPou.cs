using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction
{
    /// <summary>
    /// A user-defined function (UDF) written in rungs.
    /// </summary>
    public class UserFunctionPou : IlLadderPou
    {
        public UserFunctionPou()
            : base(PouType.UserFunction)
        {
        }
    }
}
