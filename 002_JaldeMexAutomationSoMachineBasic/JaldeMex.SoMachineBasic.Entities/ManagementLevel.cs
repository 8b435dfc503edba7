namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// Levels compared by their order: a device or control level at or above a required level
    /// is supported.
    /// </summary>
    public enum ManagementLevel
    {
        DefaultLevel,
        GlobalLevel,
        DigitalIOLevel,
        AnalogIOLevel,
        Extensions
    }
}
