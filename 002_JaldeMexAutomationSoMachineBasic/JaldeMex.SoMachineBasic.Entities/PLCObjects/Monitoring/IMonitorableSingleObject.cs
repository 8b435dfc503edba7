namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// A PLC object with a single value that can be read while monitoring.
    /// </summary>
    public interface IMonitorableSingleObject
    {
        /// <summary>
        /// Gets the last value read from the controller, as text (empty while not read).
        /// </summary>
        string GetRuntimeValue();
    }
}
