/*
 * Picks the toolbar DataTemplate for a ladder shortcut set. The bound item is compared against the
 * five predefined sets in DefaultShortcutSets, and the template property paired with the matching
 * set is returned; those properties are set from XAML or code.
 */
using System.Windows;
using System.Windows.Controls;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.Toolbars
{
    public class LadderToolbarTemplateSelector : DataTemplateSelector
    {
        #region Properties
        public DataTemplate SoMachineBasicToolbarTemplate { get; set; }

        public DataTemplate MitsubishiToolbarTemplate { get; set; }

        public DataTemplate OmronToolbarTemplate { get; set; }

        public DataTemplate SiemensToolbarTemplate { get; set; }

        public DataTemplate RockwellToolbarTemplate { get; set; }
        #endregion
        #region Method Override
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            // The container must be a FrameworkElement and the item a ShortcutSet; anything else,
            // including a null item, falls through to the null return.
            if (element != null && item != null && item is ShortcutSet)
            {
                ShortcutSet shortcutSet = (ShortcutSet)item;
                // The comparisons run in order and the first match wins; a set that is none of the
                // five defaults also gets null.
                if (shortcutSet == DefaultShortcutSets.SoMachineShortcutSet)
                {
                    return SoMachineBasicToolbarTemplate;
                }
                else if (shortcutSet == DefaultShortcutSets.MelsoftShortcutSet)
                {
                    return MitsubishiToolbarTemplate;
                }
                else if (shortcutSet == DefaultShortcutSets.SysmacShortcutSet)
                {
                    return OmronToolbarTemplate;
                }
                else if (shortcutSet == DefaultShortcutSets.BasicLiteShortcutSet)
                {
                    return SiemensToolbarTemplate;
                }
                else if (shortcutSet == DefaultShortcutSets.RockwellShortcutSet)
                {
                    return RockwellToolbarTemplate;
                }
            }

            return null;
        }
        #endregion
    }
}
