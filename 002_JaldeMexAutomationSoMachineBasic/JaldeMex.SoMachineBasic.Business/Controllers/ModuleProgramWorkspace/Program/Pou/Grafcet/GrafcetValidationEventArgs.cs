using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet
{
    /// <summary>
    /// The messages of a chart check; handlers may add their own.
    /// </summary>
    public class GrafcetValidationEventArgs : EventArgs
    {
        public GrafcetValidationEventArgs()
        {
            DebugMessages = new List<DebugMessageViewModelBase>();
        }

        public List<DebugMessageViewModelBase> DebugMessages { get; private set; }
    }
}
