namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// One line of a report shown to the user, with its level.
    /// </summary>
    public class ReportMessage
    {
        public ReportMessage(InformationLevel level, string message)
        {
            Level = level;
            Message = message;
        }

        public InformationLevel Level { get; private set; }

        public string Message { get; private set; }
    }
}
