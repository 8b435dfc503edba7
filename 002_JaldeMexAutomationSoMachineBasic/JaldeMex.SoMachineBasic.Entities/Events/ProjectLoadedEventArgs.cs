using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Events
{
    /// <summary>
    /// Tells that a project is being loaded or has been loaded.
    /// </summary>
    public class ProjectLoadedEventArgs : EventArgs
    {
        public ProjectLoadedEventArgs(bool goCpuView = false)
        {
            GoCpuView = goCpuView;
        }

        /// <summary>
        /// True when the hardware view should show the CPU once the project is open.
        /// </summary>
        public bool GoCpuView { get; private set; }
    }
}
