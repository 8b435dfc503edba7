namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Resources
{
    /// <summary>
    /// Exception texts of the controls that are not translated.
    /// </summary>
    public static class NonLocalizedExceptions
    {
        public static string EmptyTemplate
        {
            get { return "The item template gives no content."; }
        }

        /// <summary>
        /// Format: {0} template property, {1} type it gave, {2} type expected.
        /// </summary>
        public static string TemplateIsNotValidType
        {
            get { return "The {0} gives a {1}, which is not a {2}."; }
        }
    }
}
