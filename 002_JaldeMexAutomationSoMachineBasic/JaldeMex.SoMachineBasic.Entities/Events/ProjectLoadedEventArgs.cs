using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Events
{
    /// <summary>
    /// Tells that a project is being loaded or has been loaded: the project, or the file it comes
    /// from.
    /// </summary>
    public class ProjectLoadedEventArgs : EventArgs
    {
        public ProjectLoadedEventArgs(string filePath)
        {
            FilePath = filePath;
        }

        public ProjectLoadedEventArgs(ProjectDescriptor project)
        {
            Project = project;
        }

        public string FilePath { get; private set; }

        public ProjectDescriptor Project { get; private set; }

        /// <summary>
        /// The hardware view goes back to the controller after the reload.
        /// </summary>
        public bool GoCpuView { get; set; }
    }
}
