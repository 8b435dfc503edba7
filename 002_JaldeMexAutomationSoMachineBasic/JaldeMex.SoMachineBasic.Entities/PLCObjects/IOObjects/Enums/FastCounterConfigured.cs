namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// The use of a fast counter input.
    /// </summary>
    public enum FastCounterConfigured
    {
        NotConfigured,
        UpCounter,
        DownCounter
    }
}
