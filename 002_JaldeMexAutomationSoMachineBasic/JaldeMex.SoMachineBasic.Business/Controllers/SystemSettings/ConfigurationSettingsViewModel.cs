using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings
{
    /// <summary>
    /// The configuration page of the settings: it holds no setting of its own.
    /// </summary>
    public class ConfigurationSettingsViewModel : SettingsViewModel
    {
        public ConfigurationSettingsViewModel()
            : base(new Dictionary<string, string>())
        {
        }
    }
}
