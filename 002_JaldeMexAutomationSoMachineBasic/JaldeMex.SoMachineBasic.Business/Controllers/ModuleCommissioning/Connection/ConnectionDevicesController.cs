using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection
{
    /// <summary>
    /// The controllers found by the last scan of the links, and the one selected for connection.
    /// </summary>
    public class ConnectionDevicesController : ViewModelBase
    {
        private readonly ConnectionPollingService _service;
        private ConnectedCpuViewModel _selectedDevice;

        public ConnectionDevicesController(ConnectionPollingService service)
        {
            _service = service;
            Devices = new ObservableCollection<ConnectedCpuViewModel>();
            FilteredEthernetDevices = new ObservableCollection<NetworkCpuViewModel>();
        }

        public ObservableCollection<ConnectedCpuViewModel> Devices { get; private set; }

        public ObservableCollection<NetworkCpuViewModel> FilteredEthernetDevices { get; private set; }

        public ConnectedCpuViewModel SelectedDevice
        {
            get { return _selectedDevice; }
            set
            {
                _selectedDevice = value;
                OnPropertyChanged("SelectedDevice");
            }
        }

        /// <summary>
        /// Scans the links again; the selection is kept when the device is still there.
        /// </summary>
        public void RefreshDevices()
        {
            string selectedName = SelectedDevice == null ? null : SelectedDevice.Name;
            Devices.Clear();
            FilteredEthernetDevices.Clear();
            foreach (ConnectedCpuViewModel device in _service.ScanDevices())
            {
                Devices.Add(device);
                if (device is NetworkCpuViewModel)
                {
                    FilteredEthernetDevices.Add((NetworkCpuViewModel)device);
                }
            }

            SelectedDevice = Devices.FirstOrDefault(d => d.Name == selectedName);
        }

        /// <summary>
        /// Selects the first device found (a USB one before those on Ethernet or through a modem), or none.
        /// </summary>
        public void SetDefaultSelectedDevice()
        {
            RefreshDevices();
            if (SelectedDevice == null)
            {
                SelectedDevice = Devices.FirstOrDefault(d => !(d is NetworkCpuViewModel) && !(d is ModemCpuViewModel)) ?? Devices.FirstOrDefault();
            }
        }
    }
}
