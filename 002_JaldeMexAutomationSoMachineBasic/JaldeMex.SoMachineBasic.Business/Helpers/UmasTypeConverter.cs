using System;
using System.Globalization;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    /// <summary>
    /// Turns a typed text into the integer the controller exchanges for a type.
    /// </summary>
    public class UmasTypeConverter
    {
        /// <summary>
        /// Parses the text (decimal, or hexadecimal when asked or written 16#...) into the integer
        /// of the type: short for INT, ushort for UINT and WORD, int for DINT, uint for UDINT and
        /// DWORD, byte for BYTE and USINT, sbyte for SINT; the bits of a REAL as an int. False,
        /// with a null result, when the text does not fit the type.
        /// </summary>
        public bool GetIntegerForUmasUsage(string text, string typeName, out object result, bool hexadecimal)
        {
            result = null;
            if (string.IsNullOrWhiteSpace(text) || string.IsNullOrEmpty(typeName))
            {
                return false;
            }

            string value = text.Trim();
            if (value.StartsWith("16#", StringComparison.Ordinal))
            {
                value = value.Substring(3);
                hexadecimal = true;
            }

            string type = typeName.Trim().ToUpperInvariant();
            if (type == "REAL")
            {
                float real;
                if (hexadecimal || !float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out real))
                {
                    return false;
                }

                result = BitConverter.ToInt32(BitConverter.GetBytes(real), 0);
                return true;
            }

            long number;
            NumberStyles styles = hexadecimal ? NumberStyles.AllowHexSpecifier : NumberStyles.Integer;
            if (!long.TryParse(value, styles, CultureInfo.InvariantCulture, out number))
            {
                return false;
            }

            switch (type)
            {
                case "SINT": return Fit(number, sbyte.MinValue, sbyte.MaxValue, n => (sbyte)n, out result);
                case "BYTE":
                case "USINT": return Fit(number, byte.MinValue, byte.MaxValue, n => (byte)n, out result);
                case "INT": return Fit(number, short.MinValue, short.MaxValue, n => (short)n, out result);
                case "WORD":
                case "UINT": return Fit(number, ushort.MinValue, ushort.MaxValue, n => (ushort)n, out result);
                case "DINT": return Fit(number, int.MinValue, int.MaxValue, n => (int)n, out result);
                case "DWORD":
                case "UDINT": return Fit(number, uint.MinValue, uint.MaxValue, n => (uint)n, out result);
                default: return false;
            }
        }

        private static bool Fit(long number, long minimum, long maximum, Func<long, object> convert, out object result)
        {
            result = number >= minimum && number <= maximum ? convert(number) : null;
            return result != null;
        }
    }
}
