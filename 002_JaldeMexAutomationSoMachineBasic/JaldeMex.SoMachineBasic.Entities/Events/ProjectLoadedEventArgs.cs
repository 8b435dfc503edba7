using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Events
{
    public class ProjectLoadedEventArgs : EventArgs
    {
        public ProjectLoadedEventArgs(ProjectDescriptor project)
        {
            Project = project;
        }

        public ProjectDescriptor Project { get; private set; }

        /// <summary>
        /// The hardware view goes back to the controller after the reload.
        /// </summary>
        public bool GoCpuView { get; set; }
    }
}
