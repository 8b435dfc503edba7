/*
 * Keeps the shortcut set name and grid visibility under "LadderShortcutSet" and
 * "LadderGridVisible", defaulting to "SoMachine" and "True". The name is plain text; passed to
 * DefaultShortcutSets.FromName, a name matching no set resolves to SoMachine.
 */
using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings
{
    /// <summary>
    /// Keyboard shortcut set and grid of the ladder editor.
    /// </summary>
    public class LadderEditorSettingsViewModel : SettingsViewModel
    {
        public LadderEditorSettingsViewModel()
            : base(new Dictionary<string, string> { { "LadderShortcutSet", "SoMachine" }, { "LadderGridVisible", bool.TrueString } })
        {
        }

        public string ShortcutSetName
        {
            get { return Get("LadderShortcutSet"); }
            set { Set("LadderShortcutSet", value); }
        }

        public bool GridVisible
        {
            get { return GetBool("LadderGridVisible"); }
            set { Set("LadderGridVisible", value); }
        }
    }
}
