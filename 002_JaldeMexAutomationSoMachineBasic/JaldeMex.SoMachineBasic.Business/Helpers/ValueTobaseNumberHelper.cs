using System;
using System.Globalization;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{

    /// <summary>
    /// Writes monitored integers in another base and reads or changes one of their bits.
    /// </summary>
    public static class ValueTobaseNumberHelper
    {
        /// <summary>
        /// With <paramref name="fullWidth"/> the digits are padded to the 32 bits of the value, and
        /// binary digits are grouped by four ("0000 0000 ... 0101").
        /// </summary>
        public static string ConvertFromInt32(string value, int toBase, bool fullWidth = false)
        {
            int parsed;
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed)
                ? Format(Convert.ToString(parsed, toBase).ToUpperInvariant(), toBase, 32, fullWidth)
                : value;
        }

        public static string ConvertFromInt16(string value, int toBase, bool fullWidth = false)
        {
            short parsed;
            return short.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed)
                ? Format(Convert.ToString(parsed, toBase).ToUpperInvariant(), toBase, 16, fullWidth)
                : value;
        }

        private static string Format(string digits, int toBase, int bits, bool fullWidth)
        {
            if (!fullWidth || (toBase != 2 && toBase != 16))
            {
                return digits;
            }
            digits = digits.PadLeft(toBase == 2 ? bits : bits / 4, '0');
            if (toBase == 16)
            {
                return digits;
            }
            var grouped = new System.Text.StringBuilder();
            for (var i = 0; i < digits.Length; i += 4)
            {
                grouped.Append(i == 0 ? string.Empty : " ").Append(digits, i, 4);
            }
            return grouped.ToString();
        }

        /// <summary>
        /// Gives "1" or "0" for bit <paramref name="bitIndex"/> of the value, or an empty string
        /// when the value is no integer or the index is outside 0..31.
        /// </summary>
        public static string ExtractBitFromInt32(string value, int bitIndex)
        {
            int parsed;
            if (bitIndex < 0 || bitIndex > 31 || !int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed))
            {
                return string.Empty;
            }
            return ((parsed >> bitIndex) & 1) == 1 ? "1" : "0";
        }

        public static int Int32ReplaceBit(int value, int bitIndex, bool bit)
        {
            return bit ? value | (1 << bitIndex) : value & ~(1 << bitIndex);
        }

        public static short Int16ReplaceBit(int value, int bitIndex, bool bit)
        {
            return unchecked((short)Int32ReplaceBit(value, bitIndex, bit));
        }

        public static ushort UInt16ReplaceBit(int value, int bitIndex, bool bit)
        {
            return unchecked((ushort)Int32ReplaceBit(value, bitIndex, bit));
        }
    }
}
