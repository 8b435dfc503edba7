using System.ComponentModel;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// Base of the edited copies of a port's settings: any change marks it modified until it is
    /// applied to the entity or cancelled.
    /// </summary>
    public abstract class ConfigurationViewModel : ViewModelBase, IReleaseEvent
    {
        protected ConfigurationViewModel()
        {
            PropertyChanged += OnOwnPropertyChanged;
        }

        public virtual bool IsModified { get; protected set; }

        /// <summary>
        /// An edit of a listed device marks the settings modified.
        /// </summary>
        protected void OnDeviceChanged(object sender, PropertyChangedEventArgs e)
        {
            IsModified = true;
        }

        public virtual bool IsValid
        {
            get { return true; }
        }

        public void Apply()
        {
            Store();
            IsModified = false;
        }

        public void Cancel()
        {
            Load();
            IsModified = false;
            OnPropertyChanged(string.Empty);
        }

        public virtual void UnsubscribeEvent()
        {
            PropertyChanged -= OnOwnPropertyChanged;
        }

        protected abstract void Load();

        protected abstract void Store();

        private void OnOwnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.PropertyName) && e.PropertyName != "SelectedDevice" && e.PropertyName != "SelectedRemoteServer")
            {
                IsModified = true;
            }
        }
    }
}
