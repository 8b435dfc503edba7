namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    /// <summary>
    /// Which texts the display can show: printable ASCII, plus the Latin-1 letters when the
    /// functional level supports several pages of texts.
    /// </summary>
    public static class DisplayTextExtensions
    {
        /// <summary>
        /// The index of the first character the display cannot show, or -1 when all can be shown.
        /// </summary>
        public static int IsSerializable(this string text, bool multiplePagesUnsupported)
        {
            if (text == null)
            {
                return -1;
            }
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                bool ascii = c >= ' ' && c <= '~';
                bool latin1 = !multiplePagesUnsupported && c >= '\u00A0' && c <= '\u00FF';
                if (!ascii && !latin1)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
