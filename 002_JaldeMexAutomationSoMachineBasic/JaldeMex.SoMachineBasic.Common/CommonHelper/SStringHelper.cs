using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    public static class SStringHelper
    {
        /// <summary>
        /// Whether both strings are equal, with or without case; two nulls are equal.
        /// </summary>
        public static bool IsSame(string first, string second, bool checkCase)
        {
            return string.Equals(first, second, checkCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
        }
    }
}
