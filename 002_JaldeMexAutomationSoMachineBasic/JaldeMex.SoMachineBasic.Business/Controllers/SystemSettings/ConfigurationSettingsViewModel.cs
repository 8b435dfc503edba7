using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings
{
    /// <summary>
    /// Behaviour of the hardware configuration editor.
    /// </summary>
    public class ConfigurationSettingsViewModel : SettingsViewModel
    {
        public ConfigurationSettingsViewModel()
            : base(new Dictionary<string, string> { { "ConfirmModuleDeletion", bool.TrueString } })
        {
        }

        public bool ConfirmModuleDeletion
        {
            get { return GetBool("ConfirmModuleDeletion"); }
            set { Set("ConfirmModuleDeletion", value); }
        }
    }
}
