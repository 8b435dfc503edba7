/*
 * Builds the tooltip text for a ladder toolbar button from a multi-binding. values[1] is the
 * button's LadderAction and values[2] its base tooltip. The optional values[4] (transition-rung
 * flag) and values[3] (online-mode flag) are checked in that order, and either can replace the
 * shortcut text with a restriction note. Otherwise the action's shortcut from the current
 * LadderSettings.ShortcutSet is added through a localized format.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Converters
{
    public class LadderToolbarTooltipConverter : IMultiValueConverter
    {
        #region Implementation of IMultiValueConverter
        /// <summary>
        /// Gets the tooltip with the shortcut key associated.
        /// </summary>
        /// <param name="values">bool if is read-only.
        /// LadderAction LadderAction associated to the current button.
        /// string Current tooltip.</param>
        /// <param name="targetType">not used</param>
        /// <param name="parameter">not used</param>
        /// <param name="culture">use to format the string</param>
        /// <returns>tooltip plus short cut key</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Fewer than three values, or the wrong types at index 1 or 2, throw instead of
            // returning a fallback, so every binding must supply them; index 0 is not read.
            if (values == null || values.Count() < 3 || !(values[1] is LadderAction) || !(values[2] is string))
            {
                throw new InvalidOperationException();
            }

            LadderAction ladderAction = (LadderAction)values[1];
            string toolTip = (string)values[2];


            //Is TransitionRungLdrToolbarControl
            if(values.Length >= 5 && values[4] is bool)
            {
                // A false flag returns here in both branches: a requirement note when the
                // project's management level does not support loop conditions, otherwise the
                // loop-condition note. Only a true flag falls through to the online check.
                bool isTransitionRung = (bool)values[4];

                if(!isTransitionRung && !Supports.SupportsLoopsConditions(SoMachineBasicContext.Instance.CurrentProject.ManagementLevel))
                {
                    return toolTip + " (" + string.Format(culture, LocalizationResources.RequiresFlOrGreater, "6.0") + ")";
                }


                //Add the modifier
                if(!isTransitionRung)
                {
                    return toolTip + " " + LocalizationResources.LoopCondInTransitionRung;
                }
            }

            if (values.Length >= 4 && values[3] is bool)
            {
                // Online mode wins over the shortcut: the tooltip gets the not-allowed-online
                // suffix and no key.
                bool isOnlineMode = (bool)values[3];
                if (isOnlineMode)
                {
                    return toolTip + " (" + LocalizationResources.NotAllowedOnline + ")";
                }
            }

            //Find the shortcut
            if(LadderSettings.ShortcutSet != null)
            {
                // The first shortcut bound to this action is used; with no match, or with no
                // shortcut set at all, the bare tooltip is returned.
                var currentShortcut = LadderSettings.ShortcutSet.Shortcuts.FirstOrDefault(s => s.Action == ladderAction);

                if (currentShortcut != null)
                {
                    //Only fill Alternative Shortcut if it's different
                    if (string.IsNullOrEmpty(currentShortcut.AlternativeShortcutKey) || currentShortcut.AlternativeShortcutKey == currentShortcut.ShortcutKey)
                    {
                        return string.Format(CultureInfo.CurrentCulture, LocalizationResources.LadderToolbarTooltip, toolTip, currentShortcut.ShortcutKey);
                    }

                    return string.Format(CultureInfo.CurrentCulture, LocalizationResources.LadderToolbarTooltipAlternative, toolTip, currentShortcut.ShortcutKey, currentShortcut.AlternativeShortcutKey);
                }
            }

            return toolTip;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
