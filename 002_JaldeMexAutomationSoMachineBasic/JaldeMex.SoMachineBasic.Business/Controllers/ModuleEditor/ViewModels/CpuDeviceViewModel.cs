using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// The controller in the hardware configuration (bus position 0).
    /// </summary>
    public class CpuDeviceViewModel : ModuleDeviceViewModel
    {
        public CpuDeviceViewModel(DeviceObject device)
            : base(device, DeviceType.Cpu, 0)
        {
        }
    }
}
