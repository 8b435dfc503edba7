/*
 * Maps empty rung labels to the localized NormalRung text for display, and maps that text back to
 * an empty label when edited, so the two directions round-trip.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Converters
{
    /// <summary>
    /// Helper converter for changing label with no content to NormalRung constant.
    /// </summary>
    public class LadderLabelToStringConverter : IValueConverter
    {
        #region Implementation of IValueConverter
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A label collection is converted item by item through the single-label branch and
            // returned as a new List<string>; the source sequence is left as it is.
            if (value is IEnumerable<string>)
            {
                IEnumerable<string> labelList = value as IEnumerable<string>;
                List<string> convertedList = new List<string>();
                foreach (string label in labelList)
                {
                    convertedList.Add((string)Convert(label, targetType, parameter, culture));
                }
                return convertedList;
            }
            else
            {
                // Both null and "" become NormalRung, so the two are no longer told apart after
                // conversion.
                string label = (string)value;
                if (string.IsNullOrEmpty(label))
                {
                    return LocalizationResources.NormalRung;
                }
                return label;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only exact equality with the NormalRung text restores an empty string; ConvertBack
            // has no collection branch and returns collections unchanged.
            if (LocalizationResources.NormalRung.Equals(value))
            {
                return string.Empty;
            }
            return value;
        }
        #endregion
    }
}
