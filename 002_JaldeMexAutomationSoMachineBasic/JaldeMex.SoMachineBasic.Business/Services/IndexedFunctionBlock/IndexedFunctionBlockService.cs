/*
 * Relays a changed template function block to every subscriber of TemplateFunctionBlockUpdated,
 * wrapped in TemplateFunctionBlockEventArgs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.IndexedFunctionBlock
{
    /// <summary>
    /// Tells the instances of template function blocks placed in the program of their template's changes.
    /// </summary>
    public class IndexedFunctionBlockService : IIndexedFunctionBlockService
    {
        public event EventHandler<TemplateFunctionBlockEventArgs> TemplateFunctionBlockUpdated;

        public void TemplateUpdated(TemplateFunctionBlock templateFunctionBlock)
        {
            var handler = TemplateFunctionBlockUpdated;
            // Does nothing when there are no subscribers or the template is null, so handlers
            // never receive a null TemplateFunctionBlock. The handler is copied first so that an
            // unsubscription in between cannot null it.
            if (handler != null && templateFunctionBlock != null)
            {
                handler(this, new TemplateFunctionBlockEventArgs(templateFunctionBlock));
            }
        }
    }
}
