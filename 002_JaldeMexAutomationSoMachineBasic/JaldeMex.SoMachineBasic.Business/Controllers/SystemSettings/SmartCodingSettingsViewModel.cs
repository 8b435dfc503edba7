using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings
{
    /// <summary>
    /// Completion offered while typing in the program editors: automatic completion and the
    /// tooltip of the function being typed, read by each new ladder field.
    /// </summary>
    public class SmartCodingSettingsViewModel : SettingsViewModel
    {
        public const string AutomaticSmartCodingAutoCompletionKey = "AutomaticSmartCodingAutoCompletion";

        public const string SmartCodingTooltipHelperKey = "SmartCodingTooltipHelper";

        public SmartCodingSettingsViewModel()
            : base(new Dictionary<string, string> { { AutomaticSmartCodingAutoCompletionKey, bool.TrueString }, { SmartCodingTooltipHelperKey, bool.TrueString } })
        {
        }

        public bool AutomaticSmartCodingAutoCompletion
        {
            get { return GetBool(AutomaticSmartCodingAutoCompletionKey); }
            set { Set(AutomaticSmartCodingAutoCompletionKey, value); }
        }

        public bool SmartCodingTooltipHelper
        {
            get { return GetBool(SmartCodingTooltipHelperKey); }
            set { Set(SmartCodingTooltipHelperKey, value); }
        }
    }
}
