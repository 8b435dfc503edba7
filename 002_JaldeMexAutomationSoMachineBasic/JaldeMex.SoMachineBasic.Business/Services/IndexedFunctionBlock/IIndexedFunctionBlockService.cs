using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.IndexedFunctionBlock
{
    /// <summary>
    /// Numbers the instances of function blocks (%TMi, %Ci, ...) placed in the program.
    /// </summary>
    public interface IIndexedFunctionBlockService
    {
        int GetFreeIndex(string prefix, IEnumerable<BasePlcObject> instances, IEnumerable<string> usedAddresses);

        /// <summary>Raised when the configuration of a template block changed.</summary>
        event EventHandler<TemplateFunctionBlockEventArgs> TemplateFunctionBlockUpdated;

        /// <summary>Tells the instances of a template block that its configuration changed.</summary>
        void TemplateUpdated(TemplateFunctionBlock templateFunctionBlock);
    }
}
