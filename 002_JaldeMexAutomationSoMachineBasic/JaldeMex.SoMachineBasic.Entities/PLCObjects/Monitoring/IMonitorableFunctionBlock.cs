namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// A function block whose members are read and written online through their address
    /// (e.g. %FB0.OUT), like single objects.
    /// </summary>
    public interface IMonitorableFunctionBlock
    {
    }
}
