namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// IntToAbsoluteConverter class.
    /// </summary>
    public class IntToAbsoluteConverter : IValueConverter
    {
        /// <summary>
        /// Converts int to absolute value.
        /// </summary>
        /// <param name="value">The value int.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The absolute value of the given value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int result;
            // Any value whose text parses as an int is accepted, so strings like "-12" become 12.
            if (value != null && int.TryParse(value.ToString(), out result))
            {
                // Math.Abs throws OverflowException for int.MinValue.
                return Math.Abs(result);
            }

            // Null or non-numeric input is shown as 0.
            return 0;
        }

        /// <summary>
        /// Converts the value back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>An object.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way converter; bindings must not write back through it.
            throw new NotSupportedException();
        }
    }
}
