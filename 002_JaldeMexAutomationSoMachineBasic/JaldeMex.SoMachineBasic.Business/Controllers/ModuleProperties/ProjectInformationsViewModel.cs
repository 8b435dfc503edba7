/*
 * Edits the project name, description and version. The name lives on the ProjectDescriptor in
 * Project, while the rest lives in ProjectInformations. The creation and last modification dates
 * are shown but never edited. Load copies them into private-set properties and announces them by
 * hand. Project must be set before Load, otherwise the name loads as null. Apply writes the name
 * only when Project is set, and always writes description and version.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProperties
{
    public class ProjectInformationsViewModel : PropertiesViewModel
    {
        private string _projectName;
        private string _description;
        private string _version;

        public string ProjectName
        {
            get { return _projectName; }
            set
            {
                _projectName = value;
                Changed("ProjectName");
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                Changed("Description");
            }
        }

        public string Version
        {
            get { return _version; }
            set
            {
                _version = value;
                Changed("Version");
            }
        }

        /// <summary>
        /// The project whose name the page shows and sets.
        /// </summary>
        public ProjectDescriptor Project { get; set; }

        public DateTime CreationDate { get; private set; }

        public DateTime LastModificationDate { get; private set; }

        public override void Load(GlobalProperties properties)
        {
            ProjectInformations informations = properties.ProjectInformations;
            // With no project the name shows as null.
            ProjectName = Project == null ? null : Project.Name;
            Description = informations.Description;
            Version = informations.Version;
            CreationDate = informations.CreationDate;
            LastModificationDate = informations.LastModificationDate;
            // The date properties are plain auto-properties that notify nothing, so the change
            // notifications are raised here explicitly.
            OnPropertyChanged("CreationDate");
            OnPropertyChanged("LastModificationDate");
            IsModified = false;
        }

        public void Apply(GlobalProperties properties)
        {
            if (Project != null)
            {
                // With Project null the typed name is not stored anywhere.
                Project.Name = _projectName;
            }
            properties.ProjectInformations.Description = _description;
            properties.ProjectInformations.Version = _version;
        }
    }
}
