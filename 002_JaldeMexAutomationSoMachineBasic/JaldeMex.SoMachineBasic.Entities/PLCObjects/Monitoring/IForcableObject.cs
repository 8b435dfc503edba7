namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// A monitored object whose value the controller can be told to force.
    /// </summary>
    public interface IForcableObject : IMonitorableSingleObject
    {
        bool CanForce { get; }
    }
}
