using System;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug
{
    /// <summary>
    /// Tells which kind of program messages is now shown.
    /// </summary>
    public class DebugMessageActivationEventArgs : EventArgs
    {
        public DebugMessageActivationEventArgs(DebugMessageType debugMessageType)
        {
            DebugMessageType = debugMessageType;
        }

        public DebugMessageType DebugMessageType { get; private set; }
    }
}
