using System;
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// A child element created or released by a virtualizing grid.
    /// </summary>
    public class ChildInOutEventArgs : EventArgs
    {
        public ChildInOutEventArgs(FrameworkElement child)
        {
            Child = child;
        }

        public FrameworkElement Child { get; private set; }
    }
}
