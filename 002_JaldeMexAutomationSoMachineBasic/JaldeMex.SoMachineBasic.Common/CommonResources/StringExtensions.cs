namespace JaldeMex.Automation.SoMachineBasic.Common.CommonResources
{
    public static class StringExtensions
    {
        /// <summary>
        /// The text between parentheses, e.g. "SR3" gives "(SR3)".
        /// </summary>
        public static string InsideParenthesis(this string text)
        {
            return "(" + text + ")";
        }
    }
}
