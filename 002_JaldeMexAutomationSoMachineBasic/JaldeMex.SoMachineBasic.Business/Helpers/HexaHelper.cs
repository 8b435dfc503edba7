/*
 * Parses IEC "16#" hexadecimal literals. IsAHexadecimal accepts the prefix in any case followed by
 * 1 to 8 hex digits. HexaToInt and HexaToDInt run that check first and then parse the digits as a
 * 16-bit or 32-bit value. AllowHexSpecifier reads the digits as raw bits, so "16#FFFFFFFF" gives
 * -1 as a DINT.
 */
using System;
using System.Globalization;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{

    /// <summary>
    /// Reads values written in the IEC hexadecimal form "16#..." .
    /// </summary>
    public static class HexaHelper
    {
        private const string Prefix = "16#";

        public static bool IsAHexadecimal(string value)
        {
            int parsed;
            // The length test allows "16#" plus 1 to 8 characters. No whitespace or sign is
            // accepted, and any non-hex character fails TryParse.
            return value != null && value.StartsWith(Prefix, StringComparison.OrdinalIgnoreCase)
                && value.Length > Prefix.Length && value.Length <= Prefix.Length + 8
                && int.TryParse(value.Substring(Prefix.Length), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out parsed);
        }

        public static bool HexaToInt(string value, out short result)
    {
        // The ushort parse accepts at most 0xFFFF. For example, "16#FFFF" gives 65535, which the
        // unchecked cast turns into -1, while "16#10000" passes IsAHexadecimal but fails here and
        // yields false with result 0.
        ushort parsed = 0;
        var ok = IsAHexadecimal(value)
            && ushort.TryParse(value.Substring(Prefix.Length), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out parsed);
        result = unchecked((short)parsed);
        return ok;
    }

    public static bool HexaToDInt(string value, out int result)
        {
            // On failure result stays 0. On success up to 8 digits fit an int, with bit 31 giving
            // a negative value.
            result = 0;
            return IsAHexadecimal(value)
                && int.TryParse(value.Substring(Prefix.Length), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out result);
        }
    }
}
