using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// Follows the visible window (start and end offsets) over content larger than the screen.
    /// </summary>
    public interface IViewportMonitor
    {
        /// <summary>
        /// Occurs when the viewport has changed and no further change is expected.
        /// </summary>
        event EventHandler ViewportChangedFinal;

        /// <summary>
        /// Occurs when the viewport has changed while more changes may follow.
        /// </summary>
        event EventHandler ViewportChangedIntermediate;

        double Start { get; }

        double End { get; }

        void SetStartOffset(double startOffset);

        void TerminateMonitoring();
    }
}
