using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Pto
{
    /// <summary>
    /// The configuration of a motion function block of a pulse train output. It is read only
    /// while a motion task table moves that output (the output is then driven in motion mode).
    /// </summary>
    public abstract class FbPtoViewModelBase : FbConfigurationViewModelBase
    {
        private readonly IEnumerable<MotionTaskTable> _motionTaskTables;

        protected FbPtoViewModelBase(IFunctionBlock functionBlock, IEnumerable<MotionTaskTable> motionTaskTables)
            : base(functionBlock)
        {
            _motionTaskTables = motionTaskTables;
        }

        public bool IsReadOnly
        {
            get
            {
                var address = BaseObject.Address;
                return _motionTaskTables.Any(t => t.MotionSteps.Any(s => !string.IsNullOrEmpty(s.Pto) && string.Equals(s.Pto, address, StringComparison.OrdinalIgnoreCase)));
            }
        }
    }
}
