namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// A message of a report shown to the user, with its level.
    /// </summary>
    public class ReportMessage
    {
        public ReportMessage(DeviceMessageLevel level, string message)
        {
            Level = level;
            Message = message;
        }

        public DeviceMessageLevel Level { get; private set; }

        public string Message { get; private set; }
    }
}
