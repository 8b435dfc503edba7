/*
 * Wraps the creation delegate for one kind of function block, so callers get a configuration view
 * model, or null when they pass no block.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// Builds the configuration view model of one kind of function block.
    /// </summary>
    public class FbConfigurationViewModelFactory
    {
        private readonly Func<IFunctionBlock, FbConfigurationViewModelBase> _create;

        public FbConfigurationViewModelFactory(Func<IFunctionBlock, FbConfigurationViewModelBase> create)
        {
            _create = create;
        }

        public FbConfigurationViewModelBase Create(IFunctionBlock functionBlock)
        {
            // The delegate is never called with null.
            return functionBlock == null ? null : _create(functionBlock);
        }
    }
}
