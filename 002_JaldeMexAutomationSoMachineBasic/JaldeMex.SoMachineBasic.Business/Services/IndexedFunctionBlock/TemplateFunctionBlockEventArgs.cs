/*
 * Carries the changed template function block to the handlers of IndexedFunctionBlockService. The
 * value is set once in the constructor and is read-only afterwards.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.IndexedFunctionBlock
{
    public class TemplateFunctionBlockEventArgs : EventArgs
    {
        public TemplateFunctionBlockEventArgs(TemplateFunctionBlock templateFunctionBlock)
        {
            TemplateFunctionBlock = templateFunctionBlock;
        }

        public TemplateFunctionBlock TemplateFunctionBlock { get; private set; }
    }
}
