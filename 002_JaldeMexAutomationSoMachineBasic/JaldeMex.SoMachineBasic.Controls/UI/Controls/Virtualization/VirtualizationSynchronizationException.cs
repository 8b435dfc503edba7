using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// Thrown when a virtualizing control finds its children out of step with its source and
    /// must be synchronized again on the UI thread.
    /// </summary>
    [Serializable]
    public class VirtualizationSynchronizationException : Exception
    {
        public VirtualizationSynchronizationException()
            : base("The virtualized children are out of step with their source.")
        {
        }
    }
}
