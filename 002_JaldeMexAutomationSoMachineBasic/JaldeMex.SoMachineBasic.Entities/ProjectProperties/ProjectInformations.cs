using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    /// <summary>
    /// The front page of a project: who made it, for whom, and what it is.
    /// </summary>
    public class ProjectInformations
    {
        public string Author { get; set; }

        public string Company { get; set; }

        public string CompanyAddress { get; set; }

        public string Description { get; set; }

        public string Version { get; set; }

        public DateTime CreationDate { get; set; }

        public DateTime LastModificationDate { get; set; }

        public ProjectInformations Clone()
        {
            return (ProjectInformations)MemberwiseClone();
        }
    }
}
