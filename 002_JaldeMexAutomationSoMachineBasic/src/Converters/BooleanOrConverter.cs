using System;
using System.Linq;
using System.Globalization;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    /// <summary>
    /// Multi-binding logical OR: true when at least one bound value is a boolean true.
    /// </summary>
    public class BooleanOrConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        ///<summary>
        ///Converts source values to a value for the binding target. The data binding engine calls this method when it propagates the values from source bindings to the binding target.
        ///</summary>
        ///
        ///<returns>
        ///A converted value.If the method returns null, the valid null value is used.A return value of <see cref="T:System.Windows.DependencyProperty"/>.<see cref="F:System.Windows.DependencyProperty.UnsetValue"/> indicates that the converter did not produce a value, and that the binding will use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue"/> if it is available, or else will use the default value.A return value of <see cref="T:System.Windows.Data.Binding"/>.<see cref="F:System.Windows.Data.Binding.DoNothing"/> indicates that the binding does not transfer the value or use the <see cref="P:System.Windows.Data.BindingBase.TargetNullValue"/> or the <see cref="P:System.Windows.Data.BindingBase.FallbackValue"/> value.
        ///</returns>
        ///<param name="values">The array of values that the source bindings in the <see cref="T:System.Windows.Data.MultiBinding"/> produce. The value <see cref="F:System.Windows.DependencyProperty.UnsetValue"/> indicates that the source binding has no value to provide for conversion.</param><param name="targetType">The type of the binding target property.</param><param name="parameter">The converter parameter to use.</param><param name="culture">The culture to use in the converter.</param>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Values that are not bool (null, UnsetValue, other types) are skipped rather than
            // treated as false or as errors, so an empty or all-non-bool array yields false.
            return values.OfType<bool>().Any(v => v);
        }

        ///<summary>
        ///Converts a binding target value to the source binding values.
        ///</summary>
        ///
        ///<returns>
        ///An array of values that have been converted from the target value back to the source values.
        ///</returns>
        ///<param name="value">The value that the binding target produces.</param><param name="targetTypes">The array of types to convert to. The array length indicates the number and types of values that are suggested for the method to return.</param><param name="parameter">The converter parameter to use.</param><param name="culture">The culture to use in the converter.</param>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // One-way only; a two-way binding would throw.
            throw new System.NotImplementedException();
        }

        #endregion
    }
}
