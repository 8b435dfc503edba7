using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings
{
    /// <summary>
    /// Whether the activation state of the software is checked at start-up.
    /// </summary>
    public class ActivationSettingsViewModel : SettingsViewModel
    {
        public ActivationSettingsViewModel()
            : base(new Dictionary<string, string> { { "CheckActivationAtStartup", bool.TrueString } })
        {
        }

        public bool CheckActivationAtStartup
        {
            get { return GetBool("CheckActivationAtStartup"); }
            set { Set("CheckActivationAtStartup", value); }
        }
    }
}
