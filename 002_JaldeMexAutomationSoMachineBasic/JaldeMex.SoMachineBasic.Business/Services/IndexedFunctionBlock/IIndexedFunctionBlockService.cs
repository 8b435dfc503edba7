using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.IndexedFunctionBlock
{
    /// <summary>
    /// Numbers the instances of function blocks (%TMi, %Ci, ...) placed in the program.
    /// </summary>
    public interface IIndexedFunctionBlockService
    {
        int GetFreeIndex(string prefix, IEnumerable<BasePlcObject> instances, IEnumerable<string> usedAddresses);
    }
}
