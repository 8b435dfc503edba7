using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Events
{
    /// <summary>
    /// Tells which project is being loaded or has been loaded.
    /// </summary>
    public class ProjectLoadedEventArgs : EventArgs
    {
        public ProjectLoadedEventArgs(ProjectDescriptor project)
        {
            Project = project;
        }

        public ProjectDescriptor Project { get; private set; }
    }
}
