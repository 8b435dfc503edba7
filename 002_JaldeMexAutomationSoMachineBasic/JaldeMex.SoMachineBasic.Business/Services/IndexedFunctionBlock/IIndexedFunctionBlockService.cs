using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.IndexedFunctionBlock
{
    /// <summary>
    /// Tells the instances of template function blocks that their configuration changed.
    /// </summary>
    public interface IIndexedFunctionBlockService
    {
        /// <summary>Raised when the configuration of a template block changed.</summary>
        event EventHandler<TemplateFunctionBlockEventArgs> TemplateFunctionBlockUpdated;

        /// <summary>Tells the instances of a template block that its configuration changed.</summary>
        void TemplateUpdated(TemplateFunctionBlock templateFunctionBlock);
    }
}
