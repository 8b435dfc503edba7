using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{

    /// <summary>
    /// A function block whose elements can be watched while the controller runs.
    /// </summary>
    public interface IFunctionBlockMonitorable : IFunctionBlock
    {
        IEnumerable<IFunctionBlockElement> GetMonitorableElements();
    }
}
