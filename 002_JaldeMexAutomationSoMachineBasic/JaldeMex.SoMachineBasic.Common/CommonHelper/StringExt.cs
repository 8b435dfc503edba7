namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    public static class StringExt
    {
        /// <summary>
        /// The text cut to maxLength characters, followed by the ellipsis when it was longer.
        /// </summary>
        public static string Truncate(this string text, int maxLength, string ellipsis)
        {
            if (string.IsNullOrEmpty(text) || text.Length <= maxLength)
            {
                return text;
            }

            return text.Substring(0, maxLength) + ellipsis;
        }
    }
}
