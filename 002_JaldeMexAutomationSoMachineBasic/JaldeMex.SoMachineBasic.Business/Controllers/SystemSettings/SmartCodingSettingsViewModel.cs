using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings
{
    /// <summary>
    /// Completion offered while typing in the program editors.
    /// </summary>
    public class SmartCodingSettingsViewModel : SettingsViewModel
    {
        public SmartCodingSettingsViewModel()
            : base(new Dictionary<string, string> { { "SmartCodingEnabled", bool.TrueString } })
        {
        }

        public bool SmartCodingEnabled
        {
            get { return GetBool("SmartCodingEnabled"); }
            set { Set("SmartCodingEnabled", value); }
        }
    }
}
