using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.Converters
{
    /// <summary>
    /// A value converter that converts a ValueRepresentationTypeEnum value to visibility; Visible if it matches the parameter, collapsed if not.
    /// </summary>
    public class ValueRepresentationTypeToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// see MSDN.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The names are swapped: parameterType holds the bound value and valueType the
            // parameter. A missing or non-enum input falls back to the enum default, so two
            // missing inputs still count as a match.
            var parameterType = value is ValueRepresentationTypeEnum ? (ValueRepresentationTypeEnum)value : default(ValueRepresentationTypeEnum);
            var valueType = parameter is ValueRepresentationTypeEnum ? (ValueRepresentationTypeEnum)parameter : default(ValueRepresentationTypeEnum);
            return valueType == parameterType ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// see MSDN.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; nothing is written back.
            return null;
        }
    }
}
