using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings
{
    /// <summary>
    /// Language, default project folder and the F1 / Shift+F1 help shortcuts.
    /// </summary>
    public class GeneralSettingsViewModel : SettingsViewModel
    {
        public GeneralSettingsViewModel()
            : base(new Dictionary<string, string> { { "Language", "en" }, { "ProjectFolder", string.Empty }, { UserDataHelper.InvertHelpShortcutKey, bool.FalseString } })
        {
        }

        public string Language
        {
            get { return Get("Language"); }
            set { Set("Language", value); }
        }

        public string ProjectFolder
        {
            get { return Get("ProjectFolder"); }
            set { Set("ProjectFolder", value); }
        }

        public bool InvertHelpShortcut
        {
            get { return GetBool(UserDataHelper.InvertHelpShortcutKey); }
            set { Set(UserDataHelper.InvertHelpShortcutKey, value); }
        }
    }
}
