using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree.ViewModel
{
    /// <summary>
    /// The device a hardware tree node belongs to.
    /// </summary>
    public class HardwareDeviceViewModel
    {
        public HardwareDeviceViewModel(DeviceObject deviceObject)
        {
            DeviceObject = deviceObject;
        }

        public DeviceObject DeviceObject { get; private set; }
    }
}
