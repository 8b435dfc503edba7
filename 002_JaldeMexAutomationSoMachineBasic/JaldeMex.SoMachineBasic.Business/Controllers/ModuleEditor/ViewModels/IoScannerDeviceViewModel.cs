/*
 * Wraps a scanned-device entity for editing. The constructor copies the name, slave address, init
 * requests and channels into editable view models, and Store writes them all back by rebuilding
 * the entity's lists from the two assistants. Until Store runs, edits live only in the view
 * models. IsAssistantModified reports edits still pending in either assistant. Subclasses override
 * DeviceGeneralType and extend Store to write their own fields after the base ones.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// A device of the I/O scanner, with its channels and init requests. A scanned device has its
    /// own supply, so it draws nothing from the controller's bus: its consumption is empty.
    /// </summary>
    public class IoScannerDeviceViewModel : ViewModelBase
    {
        private string _deviceName;
        private int _slaveAddress;

        /// <summary>
        /// Each init request and channel becomes a new view model rather than a reference to the
        /// entity's item, so edits in the assistants leave the entity unchanged until Store copies
        /// them back.
        /// </summary>
        public IoScannerDeviceViewModel(SerialLineIoScannerDeviceEntity entity)
        {
            SerialLineIoScannerDeviceEntity = entity;
            _deviceName = entity.Name;
            _slaveAddress = entity.SlaveAddress;
            LocalIoBusConsumption = new IoBusConsumption();
            InitRequestsAssistantViewModel = new IoScannerInitRequestsAssistantViewModel();
            foreach (var request in entity.InitRequests)
            {
                InitRequestsAssistantViewModel.InitRequests.Add(new IoScannerInitRequestViewModel { Offset = request.Offset, Length = request.Length, InitialValue = request.InitialValue });
            }
            ChannelsAssistantViewModel = new IoScannerChannelsAssistantViewModel();
            foreach (var channel in entity.Channels)
            {
                // AddChannel creates the channel by name and returns its view model. The offsets
                // and lengths go onto that view model's advanced assistant, which is where Store
                // reads them back from.
                var advanced = ChannelsAssistantViewModel.AddChannel(channel.Name).ChannelAdvancedAssistantViewModel;
                advanced.ReadOffset = channel.ReadOffset;
                advanced.ReadLength = channel.ReadLength;
                advanced.WriteOffset = channel.WriteOffset;
                advanced.WriteLength = channel.WriteLength;
            }
        }

        /// <summary>
        /// The device's position in its scanner's list.
        /// </summary>
        public int DeviceId
        {
            // The id has no backing field and no setter, so it stays whatever was set when the
            // entity was created. AddDevice and AddRemoteServer each choose one above the highest
            // id in use.
            get { return SerialLineIoScannerDeviceEntity.DeviceId; }
        }

        public IoScannerInitRequestsAssistantViewModel InitRequestsAssistantViewModel { get; private set; }

        public IoScannerChannelsAssistantViewModel ChannelsAssistantViewModel { get; private set; }

        public SerialLineIoScannerDeviceEntity SerialLineIoScannerDeviceEntity { get; private set; }

        public string DeviceName
        {
            get { return _deviceName; }
            set
            {
                _deviceName = value;
                OnPropertyChanged("DeviceName");
            }
        }

        public int SlaveAddress
        {
            get { return _slaveAddress; }
            set
            {
                _slaveAddress = value;
                OnPropertyChanged("SlaveAddress");
            }
        }

        /// <summary>
        /// The base returns Serial, and RemoteServerViewModel overrides this to return Tcp.
        /// </summary>
        public virtual IoScannerDeviceType DeviceGeneralType
        {
            get { return IoScannerDeviceType.Serial; }
        }

        public IoBusConsumption LocalIoBusConsumption { get; private set; }

        /// <summary>
        /// The channels or init requests were changed in their assistant since the last store.
        /// </summary>
        public bool IsAssistantModified
        {
            get { return InitRequestsAssistantViewModel.DeepDirty || ChannelsAssistantViewModel.DeepDirty; }
        }

        /// <summary>
        /// Writes the name, address, channels and init requests into the entity.
        /// </summary>
        public virtual void Store()
        {
            // Name and slave address come from the view model's fields, which hold the latest
            // values typed by the user.
            SerialLineIoScannerDeviceEntity.Name = DeviceName;
            SerialLineIoScannerDeviceEntity.SlaveAddress = SlaveAddress;
            // Both lists are cleared and refilled with new entities, so rows added, removed or
            // reordered in the assistants show up as they are. An empty assistant leaves the
            // entity's list empty.
            SerialLineIoScannerDeviceEntity.InitRequests.Clear();
            SerialLineIoScannerDeviceEntity.InitRequests.AddRange(InitRequestsAssistantViewModel.InitRequests.Select(r => new IoScannerInitRequestEntity { Offset = r.Offset, Length = r.Length, InitialValue = r.InitialValue }));
            SerialLineIoScannerDeviceEntity.Channels.Clear();
            // The channel fields are read from each channel's advanced assistant, the same place
            // the constructor put them.
            SerialLineIoScannerDeviceEntity.Channels.AddRange(ChannelsAssistantViewModel.Channels.Select(c => new IoScannerChannelEntity
            {
                Name = c.Name,
                ReadOffset = c.ChannelAdvancedAssistantViewModel.ReadOffset,
                ReadLength = c.ChannelAdvancedAssistantViewModel.ReadLength,
                WriteOffset = c.ChannelAdvancedAssistantViewModel.WriteOffset,
                WriteLength = c.ChannelAdvancedAssistantViewModel.WriteLength
            }));
            InitRequestsAssistantViewModel.ViewModelBase = null;
            ChannelsAssistantViewModel.ViewModelBase = null;
        }
    }
}
