/*
 * Base class for view models that track unsaved edits: any change reported through
 * OnPropertyChanged notifies listeners and sets IsDirty.
 */
using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    /// <summary>
    /// A view model that notifies its property changes and marks itself dirty on each of them.
    /// </summary>
    public abstract class DirtyViewModelBase : INotifyPropertyChanged
    {
        private bool _isDirty;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                if (_isDirty != value)
                {
                    _isDirty = value;
                    // Raised directly rather than through OnPropertyChanged, so clearing IsDirty
                    // after a save does not mark the model dirty again.
                    RaisePropertyChanged("IsDirty");
                }
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
            // After the first change IsDirty is already true, so its own notification is raised
            // once, not on every change.
            IsDirty = true;
        }

        private void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
