using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Events
{
    /// <summary>
    /// Tells which project is being loaded or has been loaded, or from which file.
    /// </summary>
    public class ProjectLoadedEventArgs : EventArgs
    {
        public ProjectLoadedEventArgs(ProjectDescriptor project)
        {
            Project = project;
        }

        public ProjectLoadedEventArgs(string filePath)
        {
            FilePath = filePath;
        }

        public ProjectDescriptor Project { get; private set; }

        public string FilePath { get; private set; }

        /// <summary>
        /// The hardware view goes back to the controller after the reload.
        /// </summary>
        public bool GoCpuView { get; set; }
    }
}
