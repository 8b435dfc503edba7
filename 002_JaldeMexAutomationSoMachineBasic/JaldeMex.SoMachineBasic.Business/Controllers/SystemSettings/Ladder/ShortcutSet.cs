using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder
{
    /// <summary>
    /// A named set of keyboard shortcuts of the ladder editor.
    /// </summary>
    public class ShortcutSet
    {
        public ShortcutSet(string name)
        {
            Name = name;
            Shortcuts = new ObservableCollection<Shortcut>();
        }

        public string Name { get; private set; }

        public ObservableCollection<Shortcut> Shortcuts { get; private set; }
    }
}
