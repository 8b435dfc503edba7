namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// A monitored object whose value can be written to the controller.
    /// </summary>
    public interface IWritableObject : IMonitorableSingleObject
    {
        bool CanWrite { get; }
    }
}
