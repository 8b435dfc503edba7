using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    public static class IoScannerVmHelper
    {
        /// <summary>
        /// The view model of a scanned device: a remote server when it has an IP address, a serial
        /// device otherwise; null for no device.
        /// </summary>
        public static IoScannerDeviceViewModel ViewModelFromEntity(SerialLineIoScannerDeviceEntity entity)
        {
            if (entity == null)
            {
                return null;
            }
            return entity.IpAddress != null ? new RemoteServerViewModel(entity) : new IoScannerDeviceViewModel(entity);
        }
    }
}
