/*
 * Groups a project's information, file protection and application protection, and the constructor
 * creates all three so a new instance starts with none of them null.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    /// <summary>
    /// The properties of a project: its information and its protections.
    /// </summary>
    public class GlobalProperties
    {
        public GlobalProperties()
        {
            ProjectInformations = new ProjectInformations();
            ProjectProtection = new ProjectProtection();
            // A fresh ApplicationProtection has both protections off, so CheckPassword accepts any
            // password until SetPassword is called.
            ApplicationProtection = new ApplicationProtection();
        }

        public ProjectInformations ProjectInformations { get; set; }

        public ProjectProtection ProjectProtection { get; set; }

        public ApplicationProtection ApplicationProtection { get; set; }
    }
}
