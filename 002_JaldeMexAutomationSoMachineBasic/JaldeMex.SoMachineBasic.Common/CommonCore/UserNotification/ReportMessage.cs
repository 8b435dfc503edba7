namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// One line of a report shown to the user: its level and its text.
    /// </summary>
    public class ReportMessage
    {
        public ReportMessage()
        {
        }

        public ReportMessage(DeviceMessageLevel level, string message)
        {
            Level = level;
            Message = message;
        }

        public DeviceMessageLevel Level { get; set; }

        public string Message { get; set; }

        public override string ToString()
        {
            return Level + " - " + Message;
        }
    }
}
