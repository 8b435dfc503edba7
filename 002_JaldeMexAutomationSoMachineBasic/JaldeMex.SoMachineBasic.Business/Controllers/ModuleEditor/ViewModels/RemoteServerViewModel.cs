using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// A Modbus TCP remote server polled by the I/O scanner.
    /// </summary>
    public class RemoteServerViewModel : IoScannerDeviceViewModel
    {
        public RemoteServerViewModel(SerialLineIoScannerDeviceEntity entity) : base(entity)
        {
            IpAddress = entity.IpAddress;
        }

        public string IpAddress { get; set; }

        public override IoScannerDeviceType DeviceGeneralType
        {
            get { return IoScannerDeviceType.Tcp; }
        }
    }
}
