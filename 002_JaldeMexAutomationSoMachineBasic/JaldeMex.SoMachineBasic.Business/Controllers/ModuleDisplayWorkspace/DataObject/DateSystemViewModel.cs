namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject
{
    /// <summary>
    /// The date and time formats the display shows, shared by the page editors.
    /// </summary>
    public static class DateSystemViewModel
    {
        public const string DefaultDateFormat = "DD/MM/YY";
        public const string DefaultTimeFormat = "HH:MM:SS";

        private static string _dateFormat = DefaultDateFormat;
        private static string _timeFormat = DefaultTimeFormat;

        public static string DateFormat
        {
            get { return _dateFormat; }
            set { _dateFormat = value; }
        }

        public static string TimeFormat
        {
            get { return _timeFormat; }
            set { _timeFormat = value; }
        }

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
