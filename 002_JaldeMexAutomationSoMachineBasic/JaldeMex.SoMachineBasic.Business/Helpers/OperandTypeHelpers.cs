using System.Text.RegularExpressions;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    /// <summary>
    /// Reads the kind of an operand from its text.
    /// </summary>
    public static class OperandTypeHelpers
    {
        private static readonly Regex BitExtraction = new Regex(@"^%\w+(\[\d+\])?(\.\w+)?:X\d+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// True for a bit of a word, such as "%MW10:X3".
        /// </summary>
        public static bool IsBitExtraction(string operand)
        {
            return !string.IsNullOrEmpty(operand) && BitExtraction.IsMatch(operand.Trim());
        }

        /// <summary>
        /// True for consecutive bits read as one value, such as "%M0:8".
        /// </summary>
        public static bool IsBitString(OperandRangeType rangeType)
        {
            return rangeType == OperandRangeType.BitString;
        }
    }
}
