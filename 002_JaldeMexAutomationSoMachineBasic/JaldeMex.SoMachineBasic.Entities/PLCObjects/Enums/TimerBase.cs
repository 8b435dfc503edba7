namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Enums
{
    /// <summary>
    /// The time unit of a timer's preset.
    /// </summary>
    public enum TimerBase
    {
        OneMs,
        TenMs,
        HundredMs,
        OneSecond,
        OneMinute
    }
}
