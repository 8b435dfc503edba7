using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProperties
{
    /// <summary>
    /// A page of the project properties, edited apart from the project until applied.
    /// </summary>
    public abstract class PropertiesViewModel : ViewModelBase
    {
        private bool _isModified;

        public bool IsModified
        {
            get { return _isModified; }
            protected set
            {
                _isModified = value;
                OnPropertyChanged("IsModified");
            }
        }

        /// <summary>
        /// Reads the page from the project; the edits are dropped.
        /// </summary>
        public abstract void Load(GlobalProperties properties);

        protected void Changed(string propertyName)
        {
            IsModified = true;
            OnPropertyChanged(propertyName);
        }
    }
}
