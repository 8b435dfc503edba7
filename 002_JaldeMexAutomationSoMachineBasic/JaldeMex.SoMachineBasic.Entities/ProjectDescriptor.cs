using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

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
            GlobalProperties = new GlobalProperties();
        }

        /// <summary>
        /// The project information and protections.
        /// </summary>
        public GlobalProperties GlobalProperties { get; set; }

        public string Name { get; set; }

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
