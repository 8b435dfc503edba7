using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder
{
    /// <summary>
    /// A keyboard shortcut of a ladder shortcut set: its action, key and modifiers, and an
    /// optional second key combination.
    /// </summary>
    public class LadderShortcut
    {
        public LadderShortcut(LadderAction action, Key key, ModifierKeys modifierKeys = ModifierKeys.None, bool isEnabledOnline = false)
        {
            Action = action;
            Key = key;
            ModifierKeys = modifierKeys;
            IsEnabledOnline = isEnabledOnline;
            ShortcutKey = ToText(key, modifierKeys);
        }

        public LadderAction Action { get; private set; }

        public Key Key { get; private set; }

        public ModifierKeys ModifierKeys { get; private set; }

        public Key AlternativeKey { get; private set; }

        public ModifierKeys AlternativeModifierKeys { get; private set; }

        public bool HasAlternativeShortcut
        {
            get { return AlternativeKey != Key.None; }
        }

        /// <summary>
        /// Gets the shown text of the shortcut, e.g. "Shift+F5".
        /// </summary>
        public string ShortcutKey { get; private set; }

        public string AlternativeShortcutKey { get; private set; }

        public bool IsEnabledOnline { get; private set; }

        /// <summary>
        /// Adds the second key combination and returns this shortcut.
        /// </summary>
        public LadderShortcut Or(Key key, ModifierKeys modifierKeys = ModifierKeys.None)
        {
            AlternativeKey = key;
            AlternativeModifierKeys = modifierKeys;
            AlternativeShortcutKey = ToText(key, modifierKeys);
            return this;
        }

        private static string ToText(Key key, ModifierKeys modifierKeys)
        {
            string text = string.Empty;
            if ((modifierKeys & ModifierKeys.Control) != 0)
                text += "Ctrl+";
            if ((modifierKeys & ModifierKeys.Alt) != 0)
                text += "Alt+";
            if ((modifierKeys & ModifierKeys.Shift) != 0)
                text += "Shift+";
            return text + key;
        }
    }
}
