using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// A device of the I/O scanner. A scanned device has its own supply, so it draws nothing
    /// from the controller's bus: its consumption is empty.
    /// </summary>
    public class IoScannerDeviceViewModel
    {
        public IoScannerDeviceViewModel(SerialLineIoScannerDeviceEntity entity)
        {
            SerialLineIoScannerDeviceEntity = entity;
            DeviceName = entity.Name;
            SlaveAddress = entity.SlaveAddress;
            LocalIoBusConsumption = new IoBusConsumption();
            InitRequestsAssistantViewModel = new IoScannerInitRequestsAssistantViewModel();
            ChannelsAssistantViewModel = new IoScannerChannelsAssistantViewModel();
        }

        /// <summary>
        /// The device's position in its scanner's list.
        /// </summary>
        public int DeviceId
        {
            get { return SerialLineIoScannerDeviceEntity.DeviceId; }
        }

        public IoScannerInitRequestsAssistantViewModel InitRequestsAssistantViewModel { get; private set; }

        public IoScannerChannelsAssistantViewModel ChannelsAssistantViewModel { get; private set; }

        public SerialLineIoScannerDeviceEntity SerialLineIoScannerDeviceEntity { get; private set; }

        public string DeviceName { get; set; }

        public int SlaveAddress { get; set; }

        public virtual IoScannerDeviceType DeviceGeneralType
        {
            get { return IoScannerDeviceType.Serial; }
        }

        public IoBusConsumption LocalIoBusConsumption { get; private set; }
    }
}
