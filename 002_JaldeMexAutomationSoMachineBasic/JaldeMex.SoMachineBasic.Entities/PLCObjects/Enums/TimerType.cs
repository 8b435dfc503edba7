namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Enums
{
    /// <summary>
    /// On-delay, off-delay or pulse timer.
    /// </summary>
    public enum TimerType
    {
        TON,
        TOF,
        TP
    }
}
