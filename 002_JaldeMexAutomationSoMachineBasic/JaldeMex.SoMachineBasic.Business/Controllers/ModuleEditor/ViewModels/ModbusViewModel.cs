/*
 * Edits a Modbus entity. Load copies the enabled flag, unit id and remote servers into view
 * models, and Store writes them back, calling each server's Store before putting its entity into
 * the source list. Adding or removing servers marks the view as modified through a collection
 * handler, and IsModified is also true while any server's assistants hold edits. Property changes
 * on each server are routed to OnDeviceChanged. UnsubscribeEvent detaches the collection handler.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// Modbus TCP: the server settings and the remote servers the I/O scanner polls.
    /// </summary>
    public class ModbusViewModel : ConfigurationViewModel
    {
        private bool _enabled;
        private int _unitId;
        private RemoteServerViewModel _selectedRemoteServer;
        private ICommand _addRemoteServerCommand;

        public ModbusViewModel(ModbusEntity source)
        {
            Source = source;
            RemoteServers = new ObservableCollection<RemoteServerViewModel>();
            Load();
            RemoteServers.CollectionChanged += OnRemoteServersChanged;
        }

        public ModbusEntity Source { get; private set; }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; OnPropertyChanged("Enabled"); }
        }

        public int UnitId
        {
            get { return _unitId; }
            set { _unitId = value; OnPropertyChanged("UnitId"); }
        }

        public ObservableCollection<RemoteServerViewModel> RemoteServers { get; private set; }

        public RemoteServerViewModel SelectedRemoteServer
        {
            get { return _selectedRemoteServer; }
            set { _selectedRemoteServer = value; OnPropertyChanged("SelectedRemoteServer"); }
        }

        /// <summary>
        /// Adds a remote server, its IP address to be typed.
        /// </summary>
        public ICommand AddRemoteServerCommand
        {
            // The default name counts the servers; with two servers in the list the new one is
            // named "Server3". The IP address starts empty, so IsValid fails until one is typed.
            get { return _addRemoteServerCommand ?? (_addRemoteServerCommand = new RelayCommand(() => AddRemoteServer("Server" + (RemoteServers.Count + 1), string.Empty))); }
        }

        public override bool IsModified
        {
            // RemoteServers is checked for null so that reading this property cannot fail before
            // the collection has been created.
            get { return base.IsModified || (RemoteServers != null && RemoteServers.Any(r => r.IsAssistantModified)); }
            protected set { base.IsModified = value; }
        }

        public RemoteServerViewModel AddRemoteServer(string name, string ipAddress)
        {
            // The new id is one above the highest id in use, and DefaultIfEmpty(-1) makes the
            // first id 0. For example, ids 0 and 3 give 4, and the gap at 1 and 2 is not filled.
            int id = RemoteServers.Select(r => r.SerialLineIoScannerDeviceEntity.DeviceId).DefaultIfEmpty(-1).Max() + 1;
            var server = new RemoteServerViewModel(new SerialLineIoScannerDeviceEntity { DeviceId = id, Name = name, IpAddress = ipAddress, SlaveAddress = 255 });
            // New servers are wired to OnDeviceChanged the same way as loaded ones. The Add on the
            // next line then sets IsModified through the collection handler.
            server.PropertyChanged += OnDeviceChanged;
            RemoteServers.Add(server);
            return server;
        }

        /// <summary>
        /// The unit id goes from 1 to 255; each remote server has a valid IP address of its own.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                uint ip;
                // Each address must parse with EthernetViewModel.TryParse; the parsed value is
                // thrown away. The duplicate check runs Distinct on the address text, not on a
                // parsed value. With no servers, only the unit id range is checked.
                return UnitId >= 1 && UnitId <= 255 && RemoteServers.All(r => EthernetViewModel.TryParse(r.IpAddress, out ip))
                    && RemoteServers.Select(r => r.IpAddress).Distinct().Count() == RemoteServers.Count;
            }
        }

        public override void UnsubscribeEvent()
        {
            RemoteServers.CollectionChanged -= OnRemoteServersChanged;
            base.UnsubscribeEvent();
        }

        private void OnRemoteServersChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove or clear of the server list marks the configuration as modified.
            IsModified = true;
        }

        protected override void Load()
        {
            _enabled = Source.Enabled;
            _unitId = Source.UnitId;
            // The handler is detached while the list is rebuilt, so the Clear and the Adds of a
            // reload do not set IsModified.
            RemoteServers.CollectionChanged -= OnRemoteServersChanged;
            RemoteServers.Clear();
            foreach (var server in Source.RemoteServers)
            {
                var viewModel = new RemoteServerViewModel(server);
                viewModel.PropertyChanged += OnDeviceChanged;
                RemoteServers.Add(viewModel);
            }
            RemoteServers.CollectionChanged += OnRemoteServersChanged;
            // The selection is cleared through its field, so no PropertyChanged is raised for it
            // here. It would otherwise point at a view model the reload has discarded.
            _selectedRemoteServer = null;
        }

        protected override void Store()
        {
            Source.Enabled = Enabled;
            Source.UnitId = UnitId;
            // The source list is rebuilt in the order of RemoteServers, using each server's own
            // entity.
            Source.RemoteServers.Clear();
            foreach (var server in RemoteServers)
            {
                // The server stores first, so the entity added next already holds the edited name,
                // address, channels and IP address.
                server.Store();
                Source.RemoteServers.Add(server.SerialLineIoScannerDeviceEntity);
            }
        }
    }
}
