using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Resources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree.ViewModel
{
    /// <summary>
    /// The hardware tree of a PLC: the configuration node (its errors), the controller with its
    /// I/O, counters and generators, the cartridges and expansion modules with their I/O, the
    /// power consumption, the serial lines with their scanned devices and the Ethernet port.
    /// </summary>
    public class HardwareTreeViewModel : ViewModelBase
    {
        private HardwareTreeItemViewModel _selectedItem;

        public HardwareTreeViewModel()
        {
            Items = new ObservableCollection<HardwareTreeItemViewModel>();
        }

        public PlcEntity Plc { get; private set; }

        public ObservableCollection<HardwareTreeItemViewModel> Items { get; private set; }

        public HardwareTreeItemViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                OnPropertyChanged("SelectedItem");
            }
        }

        /// <summary>
        /// True while the tree is rebuilt; selections made meanwhile are not published.
        /// </summary>
        public bool Updating { get; private set; }

        public IEnumerable<HardwareTreeItemViewModel> AllNodes
        {
            get { return Items.SelectMany(Flatten); }
        }

        /// <summary>
        /// Tells the listeners that a renaming starts ("IsRenamed") or ends ("IsNotRenamed").
        /// </summary>
        public void RaiseRenamed(bool renamed)
        {
            OnPropertyChanged(renamed ? "IsRenamed" : "IsNotRenamed");
        }

        /// <summary>
        /// Builds the tree again; the selected node is the one that stands for the same item, if any.
        /// </summary>
        public void Build(PlcEntity plc)
        {
            Updating = true;
            Plc = plc;
            Items.Clear();
            var root = new HardwareTreeItemViewModel("MyController", ModuleHardwareTreeItemType.TreeView, plc.Cpu);
            Items.Add(root);
            if (plc.Cpu != null)
            {
                var cpu = DeviceNode(plc.Cpu, ModuleHardwareTreeItemType.Plc);
                if (plc.Cpu.HighSpeedCounters.Count > 0)
                {
                    cpu.Children.Add(new HardwareTreeItemViewModel(LocalizationResources.lblHighSpeedCounters, ModuleHardwareTreeItemType.Diagnostics, plc.Cpu));
                }
                if (plc.Cpu.PulseTrainOutputs.Count > 0)
                {
                    cpu.Children.Add(new HardwareTreeItemViewModel(LocalizationResources.lblPulseGenerators, ModuleHardwareTreeItemType.ConfigurationParameter, plc.Cpu));
                }
                root.Children.Add(cpu);
                // A cartridge's node names its slot, which the hardware view selects and removes.
                if (plc.Cartridge1 != null)
                {
                    root.Children.Add(DeviceNode(plc.Cartridge1, ModuleHardwareTreeItemType.Cartridge1));
                }
                if (plc.Cartridge2 != null)
                {
                    root.Children.Add(DeviceNode(plc.Cartridge2, ModuleHardwareTreeItemType.Cartridge2));
                }
                foreach (var extension in plc.Extensions)
                {
                    root.Children.Add(DeviceNode(extension, ModuleHardwareTreeItemType.Device));
                }
                root.Children.Add(new HardwareTreeItemViewModel(LocalizationResources.lblConsumptionHeader, ModuleHardwareTreeItemType.Power0, plc.Cpu));
                ReloadSerialLineTreeView(false);
                UpdateEthernetModbusNode(false);
            }
            Reselect(true);
            Updating = false;
        }

        /// <summary>
        /// Rebuilds the serial line nodes with their protocol and devices: port 1, then port 2, the
        /// controller's second line or else the first cartridge line (the two ports the editor
        /// opens).
        /// </summary>
        public void ReloadSerialLineTreeView(bool keepSelection)
        {
            var root = Items.FirstOrDefault();
            if (root == null || Plc == null || Plc.Cpu == null)
            {
                return;
            }
            foreach (var node in root.Children.Where(n => n.Type == ModuleHardwareTreeItemType.SerialLine).ToList())
            {
                root.Children.Remove(node);
            }
            int port = 1;
            foreach (var line in new[] { Plc.SerialLineConfiguration, Plc.Cpu.AdditionalSerialLineConfiguration,
                Plc.Cartridge1 == null ? null : Plc.Cartridge1.AdditionalSerialLineConfiguration,
                Plc.Cartridge2 == null ? null : Plc.Cartridge2.AdditionalSerialLineConfiguration })
            {
                if (line == null || port > 2)
                {
                    continue;
                }
                var node = new HardwareTreeItemViewModel("SL" + port, ModuleHardwareTreeItemType.SerialLine, Plc.Cpu, port, line);
                if (line.Protocol != Protocol.None)
                {
                    // The line's protocol, whose node opens the protocol's settings (the I/O
                    // scanner's with its devices for a Modbus master).
                    var protocolType = line.Protocol == Protocol.Ascii ? ModuleHardwareTreeItemType.AsciiManager
                        : line.Protocol == Protocol.ModbusSerialLineSlave ? ModuleHardwareTreeItemType.ModbusSerialSlave : ModuleHardwareTreeItemType.SerialIoScanner;
                    node.Children.Add(new HardwareTreeItemViewModel(line.Protocol.ToString(), protocolType, Plc.Cpu, port, line));
                }
                foreach (var device in line.Devices)
                {
                    node.Children.Add(new HardwareTreeItemViewModel(device.Name, ModuleHardwareTreeItemType.SerialLineDeviceSlave, Plc.Cpu, port, line) { SelectedModbusIOScannerDevice = device });
                }
                root.Children.Add(node);
                port++;
            }
            Reselect(keepSelection);
        }

        /// <summary>
        /// Rebuilds the Ethernet node, its Modbus TCP node with the remote servers, and EtherNet/IP.
        /// </summary>
        public void UpdateEthernetModbusNode(bool keepSelection)
        {
            var root = Items.FirstOrDefault();
            if (root == null || Plc == null || Plc.Cpu == null)
            {
                return;
            }
            foreach (var node in root.Children.Where(n => n.Type == ModuleHardwareTreeItemType.Ethernet).ToList())
            {
                root.Children.Remove(node);
            }
            var ethernet = Plc.Cpu.EthernetConfiguration;
            if (ethernet == null)
            {
                return;
            }
            var ethernetNode = new HardwareTreeItemViewModel("ETH1", ModuleHardwareTreeItemType.Ethernet, Plc.Cpu, 0, ethernet);
            var modbus = new HardwareTreeItemViewModel("Modbus TCP", ModuleHardwareTreeItemType.DeviceNetwork4, Plc.Cpu, 3, ethernet.ModbusTcpSlave);
            foreach (var server in ethernet.ModbusTcpSlave.RemoteServers)
            {
                modbus.Children.Add(new HardwareTreeItemViewModel(server.Name, ModuleHardwareTreeItemType.ModbusDeviceSlave, Plc.Cpu, 3, ethernet.ModbusTcpSlave) { SelectedModbusIOScannerDevice = server });
            }
            ethernetNode.Children.Add(modbus);
            ethernetNode.Children.Add(new HardwareTreeItemViewModel("EtherNet/IP", ModuleHardwareTreeItemType.EtherNetIP, Plc.Cpu, 0, ethernet.EthernetIpEntity));
            root.Children.Add(ethernetNode);
            Reselect(keepSelection);
        }

        public void SelectElementSerialLine(SerialLineIoScannerDeviceEntity element)
        {
            SelectDevice(Plc.SerialLineConfiguration, element);
        }

        public void SelectElementAdditionalSerialLine(SerialLineIoScannerDeviceEntity element)
        {
            SelectDevice(Plc.Cpu.AdditionalSerialLineConfiguration, element);
        }

        public void SelectElementModbus(SerialLineIoScannerDeviceEntity element)
        {
            SelectDevice(Plc.Cpu.EthernetConfiguration.ModbusTcpSlave, element);
        }

        public void SelectElementCartdrige1(SerialLineIoScannerDeviceEntity element)
        {
            SelectDevice(Plc.Cartridge1.AdditionalSerialLineConfiguration, element);
        }

        public void SelectElementCartdrige2(SerialLineIoScannerDeviceEntity element)
        {
            SelectDevice(Plc.Cartridge2.AdditionalSerialLineConfiguration, element);
        }

        public void SelectRootSerialLine()
        {
            SelectPort(Plc.SerialLineConfiguration);
        }

        public void SelectAdditionalSerialLine()
        {
            SelectPort(Plc.Cpu.AdditionalSerialLineConfiguration);
        }

        public void SelectModbus()
        {
            SelectPort(Plc.Cpu.EthernetConfiguration.ModbusTcpSlave);
        }

        public void SelectCartdrige1()
        {
            SelectPort(Plc.Cartridge1.AdditionalSerialLineConfiguration);
        }

        public void SelectCartdrige2()
        {
            SelectPort(Plc.Cartridge2.AdditionalSerialLineConfiguration);
        }

        /// <summary>
        /// Selects the one node that matches, unselecting the others.
        /// </summary>
        public void Select(Func<HardwareTreeItemViewModel, bool> match)
        {
            HardwareTreeItemViewModel found = null;
            foreach (var node in AllNodes)
            {
                node.IsSelected = found == null && match(node);
                if (node.IsSelected)
                {
                    found = node;
                }
            }
            SelectedItem = found;
        }

        private void SelectDevice(object entity, SerialLineIoScannerDeviceEntity element)
        {
            Select(n => n.Entity == entity && n.SelectedModbusIOScannerDevice != null && element != null && n.SelectedModbusIOScannerDevice.DeviceId == element.DeviceId);
        }

        /// <summary>
        /// Selects the node of a line's protocol (the I/O scanner's, whose page adds devices) or the
        /// Modbus TCP node, not the serial line node that holds the protocol.
        /// </summary>
        private void SelectPort(object entity)
        {
            Select(n => n.Entity == entity && n.SelectedModbusIOScannerDevice == null && n.Type != ModuleHardwareTreeItemType.SerialLine);
        }

        private void Reselect(bool keepSelection)
        {
            var previous = SelectedItem;
            if (!keepSelection || previous == null)
            {
                return;
            }
            Select(n => n.Type == previous.Type && n.PortNumber == previous.PortNumber && n.HardwareDeviceViewModel.DeviceObject == previous.HardwareDeviceViewModel.DeviceObject
                && (previous.SelectedModbusIOScannerDevice == null ? n.SelectedModbusIOScannerDevice == null
                    : n.SelectedModbusIOScannerDevice != null && n.SelectedModbusIOScannerDevice.DeviceId == previous.SelectedModbusIOScannerDevice.DeviceId));
        }

        /// <summary>
        /// A device node of the given type (device information) with its discrete inputs, discrete
        /// outputs, analog inputs and analog outputs nodes, of the types the hardware view selects
        /// them by.
        /// </summary>
        private static HardwareTreeItemViewModel DeviceNode(DeviceObject device, ModuleHardwareTreeItemType type)
        {
            var node = new HardwareTreeItemViewModel(device.Name, type, device);
            if (device.DigitalInputs.Count > 0)
            {
                node.Children.Add(new HardwareTreeItemViewModel(LocalizationResources.lblDigitalInputs, ModuleHardwareTreeItemType.DigitalInput, device));
            }
            if (device.DigitalOutputs.Count > 0)
            {
                node.Children.Add(new HardwareTreeItemViewModel(LocalizationResources.lblDigitalOutputs, ModuleHardwareTreeItemType.DigitalOutput, device));
            }
            if (device.AnalogInputs.Count > 0)
            {
                node.Children.Add(new HardwareTreeItemViewModel(LocalizationResources.lblAnalogInputs, ModuleHardwareTreeItemType.AnalogInput, device));
            }
            if (device.AnalogOutputs.Count > 0)
            {
                node.Children.Add(new HardwareTreeItemViewModel(LocalizationResources.lblAnalogOutputs, ModuleHardwareTreeItemType.AnalogOutput, device));
            }
            return node;
        }

        private static IEnumerable<HardwareTreeItemViewModel> Flatten(HardwareTreeItemViewModel node)
        {
            return new[] { node }.Concat(node.Children.SelectMany(Flatten));
        }
    }
}
