using System;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    /// <summary>
    /// This converter returns a boolean value that indicates if the visibility sent to it is equal to visible
    /// </summary>
    public class VisibilityToBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value. 
        /// Returns true if the value is of type Enum and equals visibility.Visible.
        /// </summary>
        ///  <param name="value">The value produced by the binding source.</param>
        ///  <param name="targetType">The type of the binding target property.</param>
        ///  <param name="parameter">The converter parameter to use.</param>
        ///  <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Enum.IsDefined throws when value is null or is not a Visibility or its underlying
            // int type, so this line does not simply return false for those inputs. An undefined
            // int such as 7 gives false.
            return Enum.IsDefined(typeof(Visibility), value) ? (Visibility)value == Visibility.Visible : false;
        }

        /// <summary>
        /// Converts a value.
        /// Returns not implemented exception.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        /// <exception cref="Exception">System.NotImplementedException gets thrown if the method is called</exception>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings may use this converter, because any write back throws.
            throw new NotImplementedException();
        }
    }
}
