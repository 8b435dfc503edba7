using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings
{
    /// <summary>
    /// A page of user settings: values edited here are written to the user data only by Save.
    /// </summary>
    public abstract class SettingsViewModel : ViewModelBase
    {
        private readonly Dictionary<string, string> _defaults;
        private readonly Dictionary<string, string> _edited = new Dictionary<string, string>();

        protected SettingsViewModel(Dictionary<string, string> defaults)
        {
            _defaults = defaults;
            Load();
        }

        public bool IsModified
        {
            get { return _edited.Any(v => v.Value != UserDataHelper.Retrieve(v.Key, _defaults[v.Key])); }
        }

        /// <summary>
        /// Drops the edits: every value is read again from the user data.
        /// </summary>
        public void Load()
        {
            foreach (string key in _defaults.Keys)
            {
                _edited[key] = UserDataHelper.Retrieve(key, _defaults[key]);
            }

            // Every property of the page, whose names are not the keys of the user data.
            OnPropertyChanged(string.Empty);
        }

        public void Save()
        {
            foreach (KeyValuePair<string, string> value in _edited.ToList())
            {
                UserDataHelper.Store(value.Key, value.Value);
            }
        }

        protected string Get(string key)
        {
            return _edited[key];
        }

        protected bool GetBool(string key)
        {
            return _edited[key] == bool.TrueString;
        }

        protected void Set(string key, object value)
        {
            _edited[key] = value == null ? null : value.ToString();
            OnPropertyChanged(key);
        }
    }
}
