/*
 * Multi-binding converter that yields true only when the second value allows it and the first is
 * false; non-boolean inputs take defaults, and fewer than two values yield true.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data; 

    public class InvertBooleanWithParamConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values != null && values.Length >= 2)
            {
                // For example, {false, true} gives true, {true, true} gives false and {false,
                // false} gives false, while {null, null} reads as false and true and so gives
                // true.
                bool booleanValue = values[0] is bool ? (bool)values[0] : false;
                bool paramBooleanValue = values[1] is bool ? (bool)values[1] : true;

                return paramBooleanValue && !booleanValue;
            }
            return true;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Back-conversion returns the inverted value for the first binding and always true for
            // the second.
            bool booleanValue = value is bool ? (bool)value : false;
            return new object[]{!booleanValue, true};
        }
    }
}
