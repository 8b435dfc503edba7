namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// How serious the messages of a device of the configuration are.
    /// </summary>
    public enum DeviceMessageLevel
    {
        None,
        Ok,
        Info,
        Informational,
        Warn,
        Warning,
        Error
    }
}
