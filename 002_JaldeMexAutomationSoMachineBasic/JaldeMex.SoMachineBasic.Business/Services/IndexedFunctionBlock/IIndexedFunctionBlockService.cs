using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.IndexedFunctionBlock
{
    /// <summary>
    /// Tells the instances of template function blocks placed in the program of their template's changes.
    /// </summary>
    public interface IIndexedFunctionBlockService
    {
        /// <summary>Raised when the configuration of a template block changed.</summary>
        event EventHandler<TemplateFunctionBlockEventArgs> TemplateFunctionBlockUpdated;

        /// <summary>Tells the instances of a template block that its configuration changed.</summary>
        void TemplateUpdated(TemplateFunctionBlock templateFunctionBlock);
    }
}
