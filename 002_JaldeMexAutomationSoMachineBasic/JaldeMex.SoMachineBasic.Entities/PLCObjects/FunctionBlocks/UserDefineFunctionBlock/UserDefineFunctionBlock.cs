using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock
{

    /// <summary>
    /// An instance of a user function block in the PLC objects.
    /// </summary>
    public class UserDefineFunctionBlock : BasePlcObject, IMonitorableFunctionBlock
    {
        public UserDefineFunctionBlock()
        {
            Outputs = new List<UserFunctionBlockOutput>();
        }

        public IList<UserFunctionBlockOutput> Outputs { get; private set; }

        /// <summary>The name of the user function block POU this is an instance of.</summary>
        public string UserDefineFunctionPouName { get; set; }
    }
}
