namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// How serious a notification to the user is.
    /// </summary>
    public enum InformationLevel
    {
        None,
        Information,
        Question,
        Warning,
        Error,
        Critical
    }
}
