using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.Converter
{
    /// <summary>
    /// This multiconvertor concatenate string.
    /// </summary>
    public class FutureTextConverter: IMultiValueConverter
    {
        /// <summary>
        /// Concatenate string.
        /// </summary>
        /// <param name="values">parameters used for conversion</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">Custom parameter</param>
        /// <param name="culture">culture info</param>
        /// <returns>Formated string.</returns>
        public object Convert(object[] values, Type targetType,
            object parameter, CultureInfo culture)
        {
            if (values.Length == 2)
            {
                // The second value takes priority over the first. An empty string or a lone "%"
                // counts as having no text.
                if ((values[1] is string) && !String.IsNullOrEmpty(values[1].ToString()) && !values[1].ToString().Equals("%"))
                {
                    return values[1];
                }

                if ((values[0] is string) && !String.IsNullOrEmpty(values[0].ToString()) && !values[0].ToString().Equals("%"))
                {
                    return values[0];
                }
            }

            // Also returned when the binding supplies a number of values other than two.
            return String.Empty;
        }

        /// <summary>
        /// Convert back the value
        /// </summary>
        /// <param name="value">value to convert</param>
        /// <param name="targetTypes">target type</param>
        /// <param name="parameter">marge en double</param>
        /// <param name="culture">culture info</param>
        /// <returns>default value</returns>
        public object[] ConvertBack(object value, Type[] targetTypes,
            object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
