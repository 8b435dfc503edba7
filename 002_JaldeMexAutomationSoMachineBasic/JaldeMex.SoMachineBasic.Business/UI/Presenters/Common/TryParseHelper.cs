namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common
{
    public static class TryParseHelper
    {
        /// <summary>
        /// The integer written in the text, or 0 when it holds none.
        /// </summary>
        public static int TryParseInt(string text)
        {
            int value;
            return int.TryParse(text, out value) ? value : 0;
        }
    }
}
