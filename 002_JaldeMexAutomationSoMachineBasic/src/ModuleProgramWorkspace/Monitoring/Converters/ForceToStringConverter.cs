using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters
{
    /// <summary>
    /// Force to string converter : inserts the localized force label before the io value
    /// </summary>
    public class ForceToStringConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>Converts a binding source value to the binding target value.</summary>
        /// <param name="value">The force value.</param>
        /// <param name="targetType">The type of the target property, as a type reference (<see langword="System.Type" /> in Visual Basic).</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>The force label if the object is forced, else an empty string.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Every force state except OffAll is labelled as forced; a null or non-ForceIoEnum
            // value yields an empty string.
            if (value is ForceIoEnum && ((ForceIoEnum)value != ForceIoEnum.OffAll))
            {
                // The trailing space separates the label from the value that follows it in the
                // tooltip.
                return LocalizationResources.ForceLabelInProgram+" ";
            }
            return string.Empty;
        }

        #endregion IValueConverter Members

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
