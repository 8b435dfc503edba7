using System;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug
{
    /// <summary>
    /// Asks the message list to sort its messages again.
    /// </summary>
    public class DebugMessageReorderingEventArgs : EventArgs
    {
    }
}
