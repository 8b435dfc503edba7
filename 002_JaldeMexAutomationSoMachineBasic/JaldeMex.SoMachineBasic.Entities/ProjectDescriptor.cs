using System;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities.Display;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// The project open in the application.
    /// </summary>
    public class ProjectDescriptor : INotifyPropertyChanged
    {
        public ProjectDescriptor()
        {
            SoftwareConfiguration = new SoftwareConfiguration();
            HardwareConfiguration = new HardwareConfiguration();
            DisplayConfiguration = new KP_Application();
            GlobalProperties = new GlobalProperties();
            DisplayUserLabelsConfiguration = new UserLabelsConfiguration();
            // A new project may use every feature: the highest functional level.
            _managementLevel = ManagementLevel.Extensions;
        }

        /// <summary>
        /// The project information and protections.
        /// </summary>
        public GlobalProperties GlobalProperties { get; set; }

        /// <summary>
        /// Raised when a project starts being loaded into this descriptor.
        /// </summary>
        public event EventHandler<ProjectLoadedEventArgs> NewProjectLoading;

        /// <summary>
        /// Raised once a project has been loaded into this descriptor.
        /// </summary>
        public event EventHandler<ProjectLoadedEventArgs> NewProjectLoaded;

        public string Name { get; set; }

        /// <summary>
        /// The file the project was saved to or opened from; empty while it was never saved.
        /// </summary>
        public string FullName { get; set; }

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

        /// <summary>
        /// The display (HMI) application of the project.
        /// </summary>
        public KP_Application DisplayConfiguration
        {
            get { return _displayConfiguration; }
            set
            {
                _displayConfiguration = value;
                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("DisplayConfiguration"));
                }
            }
        }

        private KP_Application _displayConfiguration;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The user labels of the display application, by language.
        /// </summary>
        public UserLabelsConfiguration DisplayUserLabelsConfiguration { get; set; }

        /// <summary>
        /// The functional level of the project: which features of the controller it may use.
        /// </summary>
        public ManagementLevel ManagementLevel
        {
            get { return _managementLevel; }
            set
            {
                if (_managementLevel == value)
                {
                    return;
                }
                _managementLevel = value;
                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("ManagementLevel"));
                }
            }
        }

        private ManagementLevel _managementLevel;

        /// <summary>
        /// True while a password-protected project has not been unlocked: its program can't be copied, cut or pasted.
        /// </summary>
        public bool IsPasswordLocked
        {
            get { return _isPasswordLocked; }
            set
            {
                if (_isPasswordLocked == value)
                {
                    return;
                }
                _isPasswordLocked = value;
                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("IsPasswordLocked"));
                }
            }
        }

        private bool _isPasswordLocked;

        /// <summary>
        /// True for the project the application starts with, never loaded from nor saved to a file.
        /// </summary>
        public bool IsDefaultProject
        {
            get { return string.IsNullOrEmpty(FullName); }
        }

        /// <summary>
        /// True once the project has changes not saved yet; loading a project clears it.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                if (_isDirty != value)
                {
                    _isDirty = value;
                    var handler = PropertyChanged;
                    if (handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs("IsDirty"));
                    }
                }
            }
        }

        private bool _isDirty;



        /// <summary>
        /// Takes the content of a loaded project; listeners are told before and after, with this
        /// project as sender.
        /// </summary>
        public void Load(ProjectDescriptor loaded, string filePath)
        {
            var args = new ProjectLoadedEventArgs(filePath);
            RaiseNewProjectLoading(args);
            Name = loaded.Name;
            FullName = filePath;
            SoftwareConfiguration = loaded.SoftwareConfiguration;
            HardwareConfiguration = loaded.HardwareConfiguration;
            ManagementLevel = loaded.ManagementLevel;
            DisplayConfiguration = loaded.DisplayConfiguration;
            DisplayUserLabelsConfiguration = loaded.DisplayUserLabelsConfiguration;
            GlobalProperties = loaded.GlobalProperties;
            // A protected project stays locked until its password is given again.
            IsPasswordLocked = GlobalProperties != null && GlobalProperties.ProjectProtection != null && GlobalProperties.ProjectProtection.Active;
            IsDirty = false;
            RaiseNewProjectLoaded(args);
        }
    }
}
