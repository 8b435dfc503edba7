using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// Raised after a virtualizing grid dropped its children; tells whether new ones were made.
    /// </summary>
    public class ChildrenResettedEventArgs : EventArgs
    {
        public ChildrenResettedEventArgs(bool childrenSpawned)
        {
            ChildrenSpawned = childrenSpawned;
        }

        public bool ChildrenSpawned { get; private set; }
    }
}
