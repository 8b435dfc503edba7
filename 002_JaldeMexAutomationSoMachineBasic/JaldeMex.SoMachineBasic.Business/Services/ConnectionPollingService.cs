using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services
{
    /// <summary>
    /// The link to the controller. This is a plain stand-in: no device driver is present in this
    /// build, so the scan finds no controller unless one is simulated (SimulateController), and
    /// every exchange (state, clock, memories, firmware, application) is answered from that
    /// simulated controller. Without a connected controller every exchange is refused with an
    /// InvalidOperationException; nothing reports a success that did not happen.
    /// </summary>
    public class ConnectionPollingService
    {
        private static readonly ConnectionPollingService _instance = new ConnectionPollingService();

        private readonly List<SimulatedController> _simulated = new List<SimulatedController>();

        private SimulatedController _connected;

        public static ConnectionPollingService Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Raised on connection, disconnection and change of the controller state.
        /// </summary>
        public event EventHandler StateChanged;

        /// <summary>
        /// The controller connected to, or null.
        /// </summary>
        public ConnectedCpuViewModel CpuToMonitor { get; private set; }

        public bool IsConnected
        {
            get { return _connected != null; }
        }

        public PlcStates PlcState
        {
            get { return _connected == null ? PlcStates.Unknown : _connected.State; }
        }

        public void SimulateController(SimulatedController controller)
        {
            _simulated.Add(controller);
        }

        /// <summary>
        /// Removes every simulated controller, disconnecting first.
        /// </summary>
        public void ClearSimulatedControllers()
        {
            Disconnect();
            _simulated.Clear();
        }

        /// <summary>
        /// Lists the controllers that answer on the links: the simulated ones only.
        /// </summary>
        public IList<ConnectedCpuViewModel> ScanDevices()
        {
            return _simulated.Select(ToViewModel).ToList();
        }

        public bool Connect(ConnectedCpuViewModel device)
        {
            SimulatedController controller = device == null ? null : _simulated.FirstOrDefault(c => c.Name == device.Name);
            if (controller == null)
            {
                return false;
            }

            _connected = controller;
            CpuToMonitor = ToViewModel(controller);
            OnStateChanged();
            return true;
        }

        public void Disconnect()
        {
            if (_connected != null)
            {
                _connected = null;
                CpuToMonitor = null;
                OnStateChanged();
            }
        }

        /// <summary>
        /// Controller clock; refused when not connected or the controller has no clock.
        /// </summary>
        public DateTime ReadClock()
        {
            return DateTime.Now + RequireClock().ClockOffset;
        }

        public void WriteClock(DateTime time)
        {
            RequireClock().ClockOffset = time - DateTime.Now;
        }

        public void SetState(PlcStates state)
        {
            SimulatedController controller = Require();
            if (controller.State == PlcStates.Empty && state == PlcStates.Running)
            {
                throw new InvalidOperationException("The controller holds no application.");
            }

            controller.State = state;
            OnStateChanged();
        }

        public string ReadApplicationName()
        {
            return Require().ApplicationName;
        }

        /// <summary>
        /// The application downloaded into the connected controller, with its protection; null
        /// when it holds none.
        /// </summary>
        public ProjectDescriptor ReadApplication()
        {
            return Require().Application;
        }

        public IList<string> ReadDiagnostics()
        {
            return Require().Diagnostics.ToList();
        }

        public bool[] ReadMemoryBits()
        {
            return (bool[])Require().MemoryBits.Clone();
        }

        public int[] ReadMemoryWords()
        {
            return (int[])Require().MemoryWords.Clone();
        }

        public void WriteMemories(bool[] bits, int[] words)
        {
            SimulatedController controller = RequireStopped();
            Array.Copy(bits, controller.MemoryBits, Math.Min(bits.Length, controller.MemoryBits.Length));
            Array.Copy(words, controller.MemoryWords, Math.Min(words.Length, controller.MemoryWords.Length));
        }

        /// <summary>
        /// Clears %M and %MW; the controller must be stopped.
        /// </summary>
        public void ResetMemories()
        {
            SimulatedController controller = RequireStopped();
            Array.Clear(controller.MemoryBits, 0, controller.MemoryBits.Length);
            Array.Clear(controller.MemoryWords, 0, controller.MemoryWords.Length);
        }

        /// <summary>
        /// Writes a value of the application online (%Mi, %MWi or another object's address);
        /// refused when not connected, with an ArgumentException for a text that is no address, or
        /// with a FormatException for a %MWi value that is no integer.
        /// </summary>
        public void WriteValue(string address, string value)
        {
            SimulatedController controller = Require();
            if (string.IsNullOrEmpty(address) || address[0] != '%')
            {
                throw new ArgumentException("The controller holds no object " + address + ".", "address");
            }

            int index;
            if (TryGetIndex(address, "%MW", controller.MemoryWords.Length, out index))
            {
                int word;
                if (!int.TryParse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out word))
                {
                    throw new FormatException("The controller takes no value " + value + " for " + address + ".");
                }
                controller.MemoryWords[index] = word;
            }
            else if (TryGetIndex(address, "%M", controller.MemoryBits.Length, out index))
            {
                controller.MemoryBits[index] = value == "1";
            }
            else
            {
                controller.Values[address] = value;
            }
        }

        /// <summary>
        /// Reads a value of the application online (%Mi, %MWi, a forced bit as forced, or another
        /// object's address, as written last); null for an object the controller has given no
        /// value; refused when not connected.
        /// </summary>
        public string ReadValue(string address)
        {
            SimulatedController controller = Require();
            int index;
            if (TryGetIndex(address, "%MW", controller.MemoryWords.Length, out index))
            {
                return controller.MemoryWords[index].ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            if (TryGetIndex(address, "%M", controller.MemoryBits.Length, out index))
            {
                return controller.MemoryBits[index] ? "1" : "0";
            }
            Entities.PLCObjects.IOObjects.Enums.ForceIoEnum force;
            if (controller.ForcedBits.TryGetValue(address, out force))
            {
                return force == Entities.PLCObjects.IOObjects.Enums.ForceIoEnum.ForcedOne ? "1" : "0";
            }
            string value;
            return controller.Values.TryGetValue(address, out value) ? value : null;
        }

        /// <summary>
        /// Forces an I/O bit to 0 or 1, releases it (NotForced), or releases every bit (OffAll);
        /// refused when not connected.
        /// </summary>
        public void ForceBit(string address, Entities.PLCObjects.IOObjects.Enums.ForceIoEnum force)
        {
            SimulatedController controller = Require();
            switch (force)
            {
                case Entities.PLCObjects.IOObjects.Enums.ForceIoEnum.NotForced:
                    controller.ForcedBits.Remove(address);
                    break;
                case Entities.PLCObjects.IOObjects.Enums.ForceIoEnum.OffAll:
                    controller.ForcedBits.Clear();
                    break;
                default:
                    controller.ForcedBits[address] = force;
                    break;
            }
        }

        private static bool TryGetIndex(string address, string prefix, int count, out int index)
        {
            index = -1;
            return address.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)
                && int.TryParse(address.Substring(prefix.Length), System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out index)
                && index < count;
        }

        /// <summary>
        /// Removes the application; the controller must be stopped.
        /// </summary>
        public void EraseApplication()
        {
            SimulatedController controller = RequireStopped();
            controller.ApplicationName = null;
            controller.Application = null;
            controller.Metadata = null;
            controller.State = PlcStates.Empty;
            OnStateChanged();
        }

        /// <summary>
        /// Writes a copy of the project's application (program, display, protection) into the
        /// stopped controller.
        /// </summary>
        public void WriteApplication(ProjectDescriptor project)
        {
            ProjectDescriptor application = Project.ProjectDescriptorUtils.CopyApplication(project);
            RequireStopped().Application = application;
            WriteApplication(application.Name ?? string.Empty);
        }

        /// <summary>
        /// Writes an application known only by its name (restored from an image): the controller
        /// keeps the application it holds only when it has that name.
        /// </summary>
        public void WriteApplication(string applicationName)
        {
            SimulatedController controller = RequireStopped();
            if (controller.Application != null && (controller.Application.Name ?? string.Empty) != applicationName)
            {
                controller.Application = null;
            }

            controller.ApplicationName = applicationName;
            controller.State = PlcStates.Stopped;
            OnStateChanged();
        }

        /// <summary>
        /// Sends online changes to the application the controller holds: it takes a copy of the
        /// project's application; the controller keeps running.
        /// </summary>
        public void WriteOnlineChanges(ProjectDescriptor project)
        {
            SimulatedController controller = Require();
            if (controller.ApplicationName == null)
            {
                throw new InvalidOperationException("The controller holds no application.");
            }

            controller.Application = Project.ProjectDescriptorUtils.CopyApplication(project);
            controller.ApplicationName = project.Name ?? string.Empty;
        }

        /// <summary>Saves the running application, with its online changes, into the controller's backup memory.</summary>
        public void BackupApplication()
        {
            SimulatedController controller = Require();
            if (controller.ApplicationName == null)
            {
                throw new InvalidOperationException("The controller holds no application.");
            }

            controller.BackupApplicationName = controller.ApplicationName;
        }

        /// <summary>Writes the project's metadata beside the application the controller holds.</summary>
        public void WriteMetadata(string metadata)
        {
            Require().Metadata = metadata;
        }

        /// <summary>Sends the configuration of objects changed while connected (online).</summary>
        public void WriteOnlineConfiguration(IEnumerable<string> addresses)
        {
            Require().OnlineConfiguredObjects.AddRange(addresses);
        }

        public void UpdateFirmware(Version version)
        {
            RequireStopped().FirmwareVersion = version;
            CpuToMonitor.FirmwareVersion = version;
        }

        /// <summary>
        /// Writes the Ethernet settings of a controller found by the scan.
        /// </summary>
        public bool WriteAddress(NetworkCpuViewModel device)
        {
            SimulatedController controller = _simulated.FirstOrDefault(c => c.Name == device.Name && c.IpAddress != null);
            if (controller == null)
            {
                return false;
            }

            controller.IpAddress = device.IpAddress;
            controller.SubnetMask = device.SubnetMask;
            controller.Gateway = device.Gateway;
            return true;
        }

        /// <summary>
        /// Writes the line settings of a controller reached through a modem, found by the scan.
        /// </summary>
        public bool WriteModem(ModemCpuViewModel device)
        {
            SimulatedController controller = _simulated.FirstOrDefault(c => c.Name == device.Name && c.PhoneNumber != null);
            if (controller == null)
            {
                return false;
            }

            controller.PhoneNumber = device.PhoneNumber;
            controller.BaudRate = device.BaudRate;
            controller.InitializationString = device.InitializationString;
            return true;
        }

        private SimulatedController Require()
        {
            if (_connected == null)
            {
                throw new InvalidOperationException("No controller is connected.");
            }

            return _connected;
        }

        private SimulatedController RequireClock()
        {
            SimulatedController controller = Require();
            if (!controller.HasRtc)
            {
                throw new InvalidOperationException("The controller has no real-time clock.");
            }

            return controller;
        }

        private SimulatedController RequireStopped()
        {
            SimulatedController controller = Require();
            if (controller.State == PlcStates.Running)
            {
                throw new InvalidOperationException("The controller must be stopped.");
            }

            return controller;
        }

        private static ConnectedCpuViewModel ToViewModel(SimulatedController controller)
        {
            ConnectedCpuViewModel device = controller.IpAddress != null
                ? new NetworkCpuViewModel { IpAddress = controller.IpAddress, SubnetMask = controller.SubnetMask, Gateway = controller.Gateway }
                : controller.PhoneNumber != null ? new ModemCpuViewModel { PhoneNumber = controller.PhoneNumber, BaudRate = controller.BaudRate, InitializationString = controller.InitializationString } : new ConnectedCpuViewModel();
            device.Name = controller.Name;
            device.Reference = controller.Reference;
            device.FirmwareVersion = controller.FirmwareVersion;
            return device;
        }

        private void OnStateChanged()
        {
            var handler = StateChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
