using System;
using System.Windows;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    /// <summary>
    /// Picks the title text by comparing the device model's management level with the level this
    /// control requires.
    /// </summary>
    public class MinimumManagementLevelToTextConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">
        /// A device model
        /// </param>
        /// <param name="targetType">
        /// The type of the binding target property.
        /// </param>
        /// <param name="parameter">
        /// A control context
        /// </param>
        /// <param name="culture">
        /// The culture to use in the converter.
        /// </param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ManagementLevel controlLevel;
            // A missing or unparsable parameter requires GlobalLevel.
            if (parameter == null || !Enum.TryParse(parameter.ToString(), out controlLevel)) controlLevel = ManagementLevel.GlobalLevel;
            ManagementLevel deviceModelLevel;
            // A missing or unparsable value counts as DefaultLevel; the comparison below relies on
            // the enum's numeric order.
            if (value == null || !Enum.TryParse(value.ToString(), out deviceModelLevel)) deviceModelLevel = ManagementLevel.DefaultLevel;
            // At or above the required level the DisplayNotSelected text is used; below it the
            // missing-information title is used.
            if (deviceModelLevel >= controlLevel)
                return LocalizationResources.DisplayNotSelected;
            return LocalizationResources.TMH2GDBmissingTitleInf3;
        }

        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">
        /// ManagementLevel.GlobalLevel => target not selected overlay
        /// ManagementLevel.DigitalIOLevel => DIO not selected overlay
        ///  ManagementLevel.AnalogIOLevel => AIO not selected overlay </param>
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
