using System;
using System.Windows;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    public class MinimumManagementLevelToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Visible when the device model level is at least the required level; this mirrors the
        /// defaults and comparison used by MinimumManagementLevelToTextConverter.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ManagementLevel controlLevel;
            // A missing or unparsable parameter requires GlobalLevel.
            if (parameter == null || !Enum.TryParse(parameter.ToString(), out controlLevel)) controlLevel = ManagementLevel.GlobalLevel;
            ManagementLevel deviceModelLevel;
            // A missing or unparsable value counts as DefaultLevel.
            if (value == null || !Enum.TryParse(value.ToString(), out deviceModelLevel)) deviceModelLevel = ManagementLevel.DefaultLevel;
            return (deviceModelLevel >= controlLevel)? Visibility.Visible : Visibility.Collapsed ;
        }

        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">
        /// ManagementLevel.GlobalLevel => target overlay
        /// ManagementLevel.DigitalIOLevel => DIO overlay
        /// ManagementLevel.AnalogIOLevel => AIO overlay </param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only.
            throw new NotImplementedException();
        }
    }
}
