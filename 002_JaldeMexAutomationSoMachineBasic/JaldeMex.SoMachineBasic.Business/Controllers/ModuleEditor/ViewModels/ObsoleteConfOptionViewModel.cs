using System.Collections.Generic;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// The settings of a device that its new firmware or catalogue no longer supports, and the
    /// user's choice to reset them to their defaults (the default) or keep them.
    /// </summary>
    public class ObsoleteConfOptionViewModel : ViewModelBase
    {
        private bool _resetConfiguration = true;

        public ObsoleteConfOptionViewModel(string reference, IEnumerable<string> obsoleteOptions)
        {
            Reference = reference;
            ObsoleteOptions = new ObservableCollection<string>(obsoleteOptions);
        }

        public string Reference { get; private set; }

        public ObservableCollection<string> ObsoleteOptions { get; private set; }

        public bool ResetConfiguration
        {
            get { return _resetConfiguration; }
            set
            {
                _resetConfiguration = value;
                OnPropertyChanged("ResetConfiguration");
            }
        }
    }
}
