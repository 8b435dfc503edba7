using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// A device drawn in the hardware configuration: its place and kind.
    /// </summary>
    public class ModuleDeviceViewModel : HardwareDeviceViewModel<DeviceObject>
    {
        public ModuleDeviceViewModel(DeviceObject device, DeviceType deviceType, int index)
            : base(device)
        {
            DeviceType = deviceType;
            Index = index;
        }

        public DeviceObject Device
        {
            get { return DeviceObject; }
        }

        public DeviceType DeviceType { get; private set; }

        /// <summary>
        /// Position on the bus (0 for the controller), or 100/200 for the cartridge slots.
        /// </summary>
        public int Index { get; private set; }

        public string Reference
        {
            get { return Device.Reference; }
        }
    }
}
