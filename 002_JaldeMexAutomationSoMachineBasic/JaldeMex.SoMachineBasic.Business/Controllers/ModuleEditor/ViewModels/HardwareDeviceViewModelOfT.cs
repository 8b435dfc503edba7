using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// A device shown in the hardware configuration, typed by its kind of device object.
    /// </summary>
    public abstract class HardwareDeviceViewModel<T> where T : DeviceObject
    {
        protected HardwareDeviceViewModel(T deviceObject)
        {
            DeviceObject = deviceObject;
        }

        public T DeviceObject { get; private set; }
    }
}
