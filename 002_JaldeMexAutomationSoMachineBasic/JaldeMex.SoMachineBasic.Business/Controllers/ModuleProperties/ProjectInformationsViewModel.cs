using System;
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

        public DateTime CreationDate { get; private set; }

        public DateTime LastModificationDate { get; private set; }

        public override void Load(GlobalProperties properties)
        {
            ProjectInformations informations = properties.ProjectInformations;
            ProjectName = informations.ProjectName;
            Description = informations.Description;
            Version = informations.Version;
            CreationDate = informations.CreationDate;
            LastModificationDate = informations.LastModificationDate;
            OnPropertyChanged("CreationDate");
            OnPropertyChanged("LastModificationDate");
            IsModified = false;
        }

        public void Apply(GlobalProperties properties)
        {
            properties.ProjectInformations.ProjectName = _projectName;
            properties.ProjectInformations.Description = _description;
            properties.ProjectInformations.Version = _version;
        }
    }
}
