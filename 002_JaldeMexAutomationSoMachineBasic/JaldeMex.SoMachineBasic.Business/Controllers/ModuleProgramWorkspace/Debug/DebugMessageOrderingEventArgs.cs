using System;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug
{
    /// <summary>
    /// Asks the message list to stop (or start again) grouping and sorting, on behalf of a locker.
    /// </summary>
    public class DebugMessageOrderingEventArgs : EventArgs
    {
        public DebugMessageOrderingEventArgs(object locker, bool isActivated)
        {
            Locker = locker;
            IsActivated = isActivated;
        }

        public object Locker { get; private set; }

        public bool IsActivated { get; private set; }
    }
}
