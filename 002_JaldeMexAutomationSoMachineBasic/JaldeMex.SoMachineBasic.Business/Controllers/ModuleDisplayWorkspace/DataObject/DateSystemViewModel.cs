namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject
{
    /// <summary>
    /// The date and time formats the display shows, shared by the page editors.
    /// </summary>
    public static class DateSystemViewModel
    {
        public const string DefaultDateFormat = "DD/MM/YY";
        public const string DefaultTimeFormat = "HH:MM:SS";

        public static string DateFormat { get; set; } = DefaultDateFormat;

        public static string TimeFormat { get; set; } = DefaultTimeFormat;

        /// <summary>
        /// Back to the default formats (a project is unloaded).
        /// </summary>
        public static void Flush()
        {
            DateFormat = DefaultDateFormat;
            TimeFormat = DefaultTimeFormat;
        }
    }
}
