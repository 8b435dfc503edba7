using System;
using System.Globalization;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.Converter
{
    /// <summary>
    /// Convert nullable boolean
    /// </summary>
    [ValueConversion(typeof(Nullable<bool>), typeof(bool))]
    public class NullableBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Convert nullable boolean
        /// </summary>
        /// <param name="value">bool value must be converted</param>
        /// <param name="targetType">bool type</param>
        /// <param name="parameter">when is Null</param>
        /// <param name="culture">culture info</param>
        /// <returns>if value or parameter is null => false, if value equal parameter => true else false</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter must be "True" or "False"; a null or other value makes the conversion
            // throw.
            bool boolean = bool.Parse(parameter.ToString());
            if (value == null)
            {
                return false;
            }
               
            // Returns true exactly when the value equals the parameter, so each radio option binds
            // with its own parameter.
            return !((bool)value ^ boolean);
        }

        /// <summary>
        /// Convert back the value
        /// </summary>
        /// <param name="value">value to convert</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">can convert back</param>
        /// <param name="culture">culture info</param>
        /// <returns>default value</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool boolean = bool.Parse(parameter.ToString());
            // A checked option gives back the parameter value and an unchecked one its opposite; a
            // null value makes the unboxing throw.
            return !((bool)value ^ boolean);
        }
    }
}
