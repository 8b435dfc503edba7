/*
 * Extends the serial line settings with the list of devices the I/O scanner polls. The constructor
 * chooses which protocol to pass to the base. A ModbusSerialLineMaster line passes None, so it
 * keeps its protocol; any other line passes ModbusSerialLineIO, which the base applies if it
 * differs. Every device view model goes through Track so its changes reach OnDeviceChanged. Store
 * writes the line settings first and then rebuilds the entity's device list.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// A serial line running the Modbus I/O scanner, with the devices it polls; a Modbus master
    /// line keeps its protocol when it is opened.
    /// </summary>
    public class SerialLineProtocolIoScannerViewModel : SerialLineViewModel
    {
        private IoScannerDeviceViewModel _selectedDevice;
        private ICommand _addDeviceCommand;

        public SerialLineProtocolIoScannerViewModel(SerialLineEntity serialLineEntity)
            : base(serialLineEntity, serialLineEntity.Protocol == Protocol.ModbusSerialLineMaster ? Protocol.None : Protocol.ModbusSerialLineIO)
        {
            // Devices are wrapped after the base constructor has finished, so its earlier call to
            // Load found Devices still null.
            Devices = new ObservableCollection<IoScannerDeviceViewModel>(serialLineEntity.Devices.Select(d => Track(new IoScannerDeviceViewModel(d))));
        }

        /// <summary>
        /// Adds a device with the next free slave address.
        /// </summary>
        public ICommand AddDeviceCommand
        {
            get
            {
                return _addDeviceCommand ?? (_addDeviceCommand = new RelayCommand(() =>
                {
                    // The address is one above the highest in use, and an empty list starts at 1.
                    // For example, addresses 1 and 5 give 6 and the name "Device6". If the highest
                    // address is 247, the new one is 248, which IsValid rejects.
                    int address = Devices.Select(d => d.SlaveAddress).DefaultIfEmpty(0).Max() + 1;
                    AddDevice("Device" + address, address);
                }));
            }
        }

        public override bool IsModified
        {
            // Devices is checked for null because the base constructor can reach this property
            // before Devices has been assigned.
            get { return base.IsModified || (Devices != null && Devices.Any(d => d.IsAssistantModified)); }
            protected set { base.IsModified = value; }
        }

        public ObservableCollection<IoScannerDeviceViewModel> Devices { get; private set; }

        public IoScannerDeviceViewModel SelectedDevice
        {
            get { return _selectedDevice; }
            set { _selectedDevice = value; OnPropertyChanged("SelectedDevice"); }
        }

        /// <summary>
        /// Adds a device to scan, with the next free device id.
        /// </summary>
        public IoScannerDeviceViewModel AddDevice(string name, int slaveAddress)
        {
            // Device ids work the same way as slave addresses but start at 0: with no devices the
            // id is 0, and ids 0 and 2 give 3.
            int id = Devices.Select(d => d.SerialLineIoScannerDeviceEntity.DeviceId).DefaultIfEmpty(-1).Max() + 1;
            var device = Track(new IoScannerDeviceViewModel(new SerialLineIoScannerDeviceEntity { DeviceId = id, Name = name, SlaveAddress = slaveAddress }));
            Devices.Add(device);
            // Devices has no collection handler, so the change is marked here explicitly.
            IsModified = true;
            SelectedDevice = device;
            return device;
        }

        /// <summary>
        /// Besides the line settings, each device needs a slave address from 1 to 247, not shared.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                // Comparing the distinct count with the full count finds shared addresses. For
                // example, 1, 2, 2 gives 2 distinct values against 3 devices, so the line is
                // invalid. An empty list adds no conditions.
                return base.IsValid && Devices.All(d => d.SlaveAddress >= 1 && d.SlaveAddress <= 247)
                    && Devices.Select(d => d.SlaveAddress).Distinct().Count() == Devices.Count;
            }
        }

        private IoScannerDeviceViewModel Track(IoScannerDeviceViewModel device)
        {
            device.PropertyChanged += OnDeviceChanged;
            return device;
        }

        protected override void Store()
        {
            base.Store();
            // The entity's device list is rebuilt in view order, using each device's own entity
            // after it has stored.
            SerialLineEntity.Devices.Clear();
            foreach (var device in Devices)
            {
                device.Store();
                SerialLineEntity.Devices.Add(device.SerialLineIoScannerDeviceEntity);
            }
        }

        protected override void Load()
        {
            base.Load();
            // The base constructor calls Load before this class assigns Devices, so on that first
            // call only the line settings are loaded.
            if (Devices != null)
            {
                Devices.Clear();
                foreach (var device in SerialLineEntity.Devices)
                {
                    Devices.Add(Track(new IoScannerDeviceViewModel(device)));
                }
                // The selection is cleared through the setter, so bindings are told it is gone.
                SelectedDevice = null;
            }
        }
    }
}
