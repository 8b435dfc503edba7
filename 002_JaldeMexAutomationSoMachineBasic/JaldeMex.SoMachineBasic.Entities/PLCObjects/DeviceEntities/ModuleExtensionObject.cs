namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// An expansion module plugged on the I/O bus of the controller.
    /// </summary>
    public class ModuleExtensionObject : DeviceObject
    {
    }
}
