/*
 * Holds the setting stored under UserDataHelper.InvertHelpShortcutKey as text, defaulting to
 * "False". The SettingsViewModel base class reads it back as a bool and stores a bool written to
 * it.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings
{
    /// <summary>
    /// The F1 / Shift+F1 help shortcuts.
    /// </summary>
    public class GeneralSettingsViewModel : SettingsViewModel
    {
        public GeneralSettingsViewModel()
            : base(new Dictionary<string, string> { { UserDataHelper.InvertHelpShortcutKey, bool.FalseString } })
        {
        }

        public bool InvertHelpShortcut
        {
            get { return GetBool(UserDataHelper.InvertHelpShortcutKey); }
            set { Set(UserDataHelper.InvertHelpShortcutKey, value); }
        }
    }
}
