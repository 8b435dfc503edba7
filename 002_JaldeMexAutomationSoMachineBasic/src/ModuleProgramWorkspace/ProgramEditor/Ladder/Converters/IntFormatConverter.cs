/*
 * Formats an unsigned 16-bit value as prefixed binary or hexadecimal text, chosen by the converter
 * parameter. It supports display only, and ConvertBack throws.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Converters
{
    #region Using Directives

    using System;
    using System.Globalization;
    using System.Windows.Data;

    #endregion

    /// <summary>
    /// Converter used to display int to BIN or HEX
    /// </summary>
    public class IntFormatConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        /// <summary>
        /// Converts a int value to string representations
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ushort convertedValue;
            // The value's text must parse as a number from 0 to 65535. Negative numbers, larger
            // numbers, non-numeric text, or a null value or parameter give an empty string.
            if (parameter != null && value != null && ushort.TryParse(value.ToString(), out convertedValue))
            {
                // Equals compares the parameter by string equality, so it must be exactly "BIN" or
                // "HEX" in upper case; any other parameter gives an empty string. For 10, BIN
                // gives "2#0000000000001010", padded to 16 digits, and HEX gives "16#A" with no
                // padding.
                if (Equals(parameter, "BIN"))
                {
                    return string.Format("2#{0}", System.Convert.ToString(convertedValue, 2).PadLeft(16, '0'));
                }

                if (Equals(parameter, "HEX"))
                {
                    return string.Format("16#{0:X}", convertedValue);
                }
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
