/*
 * Extends the scanned-device view model with an IP address and reports the device as TCP. Store
 * writes the address into the same entity type that serial devices use, after the base Store has
 * written everything else.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// A Modbus TCP remote server polled by the I/O scanner.
    /// </summary>
    public class RemoteServerViewModel : IoScannerDeviceViewModel
    {
        private string _ipAddress;

        public RemoteServerViewModel(SerialLineIoScannerDeviceEntity entity) : base(entity)
        {
            // The field is set directly at construction, so no notification is raised.
            _ipAddress = entity.IpAddress;
        }

        public string IpAddress
        {
            get { return _ipAddress; }
            set
            {
                _ipAddress = value;
                OnPropertyChanged("IpAddress");
            }
        }

        public override IoScannerDeviceType DeviceGeneralType
        {
            get { return IoScannerDeviceType.Tcp; }
        }

        public override void Store()
        {
            base.Store();
            // The address is written after base.Store, into the same entity the base has just
            // updated.
            SerialLineIoScannerDeviceEntity.IpAddress = IpAddress;
        }
    }
}
