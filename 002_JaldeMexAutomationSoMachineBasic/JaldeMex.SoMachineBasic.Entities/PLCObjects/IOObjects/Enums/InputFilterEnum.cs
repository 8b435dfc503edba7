namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// The filter time of a digital input.
    /// </summary>
    public enum InputFilterEnum
    {
        NoFilter,
        Filter1ms,
        Filter4ms,
        Filter12ms
    }
}
