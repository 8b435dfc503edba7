using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings
{
    /// <summary>
    /// The activation page of the settings: it holds no setting of its own.
    /// </summary>
    public class ActivationSettingsViewModel : SettingsViewModel
    {
        public ActivationSettingsViewModel()
            : base(new Dictionary<string, string>())
        {
        }
    }
}
