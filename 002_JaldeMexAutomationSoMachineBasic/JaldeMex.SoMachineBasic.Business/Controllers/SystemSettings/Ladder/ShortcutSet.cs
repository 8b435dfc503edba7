using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder
{
    /// <summary>
    /// A named set of ladder editor keyboard shortcuts.
    /// </summary>
    public class ShortcutSet
    {
        public ShortcutSet(string name, IEnumerable<LadderShortcut> shortcuts)
        {
            Name = name;
            Shortcuts = shortcuts.ToList().AsReadOnly();
        }

        public string Name { get; private set; }

        public IList<LadderShortcut> Shortcuts { get; private set; }

        /// <summary>
        /// Gets the first shortcut of the set that the key with its modifiers starts, or null.
        /// </summary>
        public LadderShortcut Find(Key key, ModifierKeys modifierKeys)
        {
            return Shortcuts.FirstOrDefault(s => s.Matches(key, modifierKeys));
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
