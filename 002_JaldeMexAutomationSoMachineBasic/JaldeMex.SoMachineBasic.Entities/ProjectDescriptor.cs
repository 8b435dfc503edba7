using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// The project open in the application.
    /// </summary>
    public class ProjectDescriptor
    {
        public ProjectDescriptor()
        {
            SoftwareConfiguration = new SoftwareConfiguration();
            HardwareConfiguration = new HardwareConfiguration();
        }

        /// <summary>
        /// Raised when a project starts being loaded into this descriptor.
        /// </summary>
        public event EventHandler<ProjectLoadedEventArgs> NewProjectLoading;

        /// <summary>
        /// Raised once a project has been loaded into this descriptor.
        /// </summary>
        public event EventHandler<ProjectLoadedEventArgs> NewProjectLoaded;

        public string Name { get; set; }

        public void RaiseNewProjectLoading(ProjectLoadedEventArgs args)
        {
            var handler = NewProjectLoading;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        public void RaiseNewProjectLoaded(ProjectLoadedEventArgs args)
        {
            var handler = NewProjectLoaded;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// The program of the project: its tasks, POUs and watch lists.
        /// </summary>
        public SoftwareConfiguration SoftwareConfiguration { get; set; }

        /// <summary>
        /// The controller the project runs on.
        /// </summary>
        public HardwareConfiguration HardwareConfiguration { get; set; }
    }
}
