/*
 * Pairs a name with its shortcuts. The constructor copies the given sequence into a read-only
 * list, so later changes to the source do not show and callers cannot add or remove entries.
 * ToString returns the name.
 */
using System.Collections.Generic;
using System.Linq;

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

        public override string ToString()
        {
            return Name;
        }
    }
}
