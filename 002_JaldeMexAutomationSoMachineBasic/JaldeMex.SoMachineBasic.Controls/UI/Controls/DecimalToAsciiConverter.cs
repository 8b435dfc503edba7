/*
 * Splits an integer into fixed-width character codes starting from the most significant end, and
 * joins typed characters back the same way. Convert sizes the value from its boxed type, and
 * ConvertBack from the binding's target type. Both take the bit width from the parameter.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    /// <summary>
    /// Shows an integer as its characters, high byte first (16706 gives "AB"), and reads typed
    /// characters back into the integer. The parameter is the number of bits per character (8).
    /// </summary>
    public class DecimalToAsciiConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            long number;
            // Anything that does not format as an invariant integer, such as text or a fraction,
            // is passed through unchanged.
            if (value == null || !long.TryParse(System.Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                return value;
            }
            var bits = BitsPerCharacter(parameter);
            // An int at 8 bits gives 4 slots. For 16706, which is 0x00004142, the top two slots
            // are zero and skipped, leaving 'A' then 'B'. Bits left over when the width does not
            // divide the size are ignored.
            var count = SizeOf(value) * 8 / bits;
            var mask = (1L << bits) - 1;
            var text = new StringBuilder();
            for (var i = count - 1; i >= 0; i--)
            {
                var code = (int)((number >> (i * bits)) & mask);
                // Zero codes are dropped wherever they occur, not only at the front, so the text
                // can be shorter than the slot count.
                if (code != 0)
                {
                    text.Append((char)code);
                }
            }
            return text.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            var type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            var bits = BitsPerCharacter(parameter);
            // Only short and ushort count as two bytes; every other target, long included, is
            // treated as four.
            var size = type == typeof(short) || type == typeof(ushort) ? 2 : 4;
            // Too many characters for the word, or a character the width cannot hold, is refused.
            if (text == null || text.Length > size * 8 / bits || text.Any(c => c >= (1 << bits)))
            {
                // Returning UnsetValue leaves the source property at its old value.
                return DependencyProperty.UnsetValue;
            }
            long number = 0;
            foreach (var c in text)
            {
                // Each character shifts the earlier ones up: 'A' then 'B' at 8 bits gives 65 << 8
                // | 66 = 16706.
                number = (number << bits) | c;
            }
            if (type == typeof(short))
            {
                return unchecked((short)number);
            }
            if (type == typeof(ushort))
            {
                return (ushort)number;
            }
            if (type == typeof(uint))
            {
                return (uint)number;
            }
            // Any other target type receives the number as invariant text.
            return type == typeof(int) ? (object)unchecked((int)number) : number.ToString(CultureInfo.InvariantCulture);
        }

        private static int BitsPerCharacter(object parameter)
        {
            int bits;
            // A missing or non-numeric parameter, or a width outside 1 to 16, falls back to 8.
            return parameter != null && int.TryParse(parameter.ToString(), out bits) && bits > 0 && bits <= 16 ? bits : 8;
        }

        private static int SizeOf(object value)
        {
            return value is short || value is ushort ? 2 : value is long || value is ulong ? 8 : 4;
        }
    }
}
