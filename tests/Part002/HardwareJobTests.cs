using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCatalog;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.Automation.SoMachineBasic.Start;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// The hardware configuration from what its views hand on: the tree and the hardware view through
    /// their presenters, the editor's panels through the controllers ModuleEditorPresenter builds
    /// them on, fed as the first commit's views feed them. ModuleEditorPresenter itself does not
    /// load under Mono: its constructor builds a DevicePresenter, whose IPresenterConfiguration
    /// members take PresentationFramework types.
    /// </summary>
    public class HardwareJobTests : IDisposable
    {
        private readonly HardwareConfigurationPresenter _hardware;

        public HardwareJobTests()
        {
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew("JM-C24TE");
            _hardware = new HardwareConfigurationPresenter();
        }

        /// <summary>The start's project again for the tests that follow.</summary>
        public void Dispose()
        {
            _hardware.Dispose();
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        private static PlcEntity Plc
        {
            get { return ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.HardwareConfiguration.Plc; }
        }

        /// <summary>
        /// A catalogue drop as HardwareConfiguration.DropExtension makes it: the zone's list index,
        /// plus one for an insert zone (the zone after the controller has no module: -1).
        /// </summary>
        private void DropFromCatalogue(string reference, int zoneIndex)
        {
            _hardware.DraggedDevice = new ModuleExtensionObject { Reference = reference };
            _hardware.DragOverPosition = zoneIndex;
            _hardware.DragOverPosition += 1;
            _hardware.AddExtensionCommandExecute();
        }

        /// <summary>
        /// A module of the bus dropped on another's replace zone, as HardwareConfiguration.DropExtension
        /// does it: the module under the pointer is the destination.
        /// </summary>
        private void ReplaceByMovedModule(int sourceIndex, int targetIndex)
        {
            _hardware.SelectedIndex = sourceIndex;
            _hardware.DraggedDevice = _hardware.ModuleDeviceViewModels[sourceIndex].DeviceObject;
            _hardware.DragOverPosition = targetIndex;
            var dest = (ModuleExtensionObject)_hardware.ModuleDeviceViewModels[_hardware.DragOverPosition].DeviceObject;
            if (_hardware.DragOverPosition > _hardware.SelectedIndex)
            {
                _hardware.DragOverPosition -= 1;
            }
            _hardware.ReplaceExpansion(true, dest);
        }

        [Fact]
        public void DropsOnTheGapAfterTheControllerAndAModuleMovedOntoItsRightHandNeighbourReplacesIt()
        {
            DropFromCatalogue("JM-X8DI", -1);
            DropFromCatalogue("JM-X8DO", 1);
            DropFromCatalogue("JM-X4AI", -1);
            Assert.Equal(new[] { "JM-X4AI", "JM-X8DI", "JM-X8DO" }, Plc.Extensions.Select(e => e.Reference));

            var moved = Plc.Extensions[0];
            ReplaceByMovedModule(1, 2);
            Assert.Equal(new[] { "JM-X4AI", "JM-X8DO" }, Plc.Extensions.Select(e => e.Reference));
            ReplaceByMovedModule(1, 2);
            Assert.Equal(new[] { "JM-X4AI" }, Plc.Extensions.Select(e => e.Reference));
            Assert.Equal("%IW1.0", moved.AnalogInputs[0].Address);
        }

        [Fact]
        public void TreeSelectionIsPublishedForTheEditorAndARenameReachesTheDevice()
        {
            var tree = new ModuleHardwareTreePresenter();
            DropFromCatalogue("JM-X8DI", -1);
            var module = Plc.Extensions[0];
            var node = tree.HardwareTreeViewModel.AllNodes.Single(n => n.Type == ModuleHardwareTreeItemType.Power && n.HardwareDeviceViewModel.DeviceObject == module);
            CurrentConfigurationItemChangeEventArgs published = null;
            Action<CurrentConfigurationItemChangeEventArgs> listener = args => published = args;
            PresenterHelper.Suscribe<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(listener, ThreadOption.PublisherThread);

            // As ModuleHardwareTree.TreeViewSelectedItemChanged does.
            tree.HardwareTreeViewModel.SelectedItem = node;
            tree.PublishSelectionChange();
            Assert.Same(module, published.Device);
            Assert.Equal(ModuleHardwareTreeItemType.Power, published.Type);
            Assert.True(published.DoRefreshModuleEditor);

            // While the name is typed, the hardware view is told so (its Delete key waits).
            var commands = new System.Collections.Generic.List<RequestedCommand>();
            Action<HardwareTreeViewCommandEventArgs> commandListener = args => commands.Add(args.RequestedCommand);
            PresenterHelper.Suscribe<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(commandListener, ThreadOption.PublisherThread);
            tree.RenameDeviceCommand.Execute(null);
            Assert.True(node.IsInEditMode);
            var changed = new System.Collections.Generic.List<string>();
            module.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            tree.EndRename("Tank level");
            Assert.Equal(new[] { RequestedCommand.RenameDevice, RequestedCommand.Cancel }, commands.ToArray());
            Assert.Equal("Tank level", module.Name);
            Assert.Contains("Name", changed);

            // The tree is built again on a configuration change: the selection follows the module.
            DropFromCatalogue("JM-X8DO", 1);
            Assert.Contains(tree.HardwareTreeViewModel.SelectedItem, tree.HardwareTreeViewModel.AllNodes);
            Assert.Equal("Tank level", tree.HardwareTreeViewModel.SelectedItem.Name);

            // A double click on the controller's inputs in the hardware view (its Select) marks
            // the controller's inputs node only.
            PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(new CurrentConfigurationItemChangeEventArgs
            {
                Type = ModuleHardwareTreeItemType.DigitalInput, Device = Plc.Cpu, Sender = _hardware
            });
            Assert.Same(Plc.Cpu, tree.HardwareTreeViewModel.AllNodes.Single(n => n.IsSelected).HardwareDeviceViewModel.DeviceObject);

            // A click on the controller in the hardware view marks the controller's node, not the
            // configuration's (errors) node.
            _hardware.SelectedIndex = -1;
            _hardware.PublishSelectionChange();
            var root = tree.HardwareTreeViewModel.Items[0];
            Assert.False(root.IsSelected);
            Assert.True(root.Children[0].IsSelected);

            // Delete in the tree on a cartridge removes it from the hardware view's slot.
            _hardware.DraggedDevice = new CartridgeObject("JM-K2AI");
            _hardware.DragOverPosition = 100;
            _hardware.PlaceCartridgeCommandExecute();
            tree.HardwareTreeViewModel.SelectedItem = tree.HardwareTreeViewModel.AllNodes.Single(n => n.HardwareDeviceViewModel.DeviceObject == Plc.Cartridge1 && n.Children.Count > 0);
            tree.PublishSelectionChange();
            Assert.True(tree.RemoveDeviceCommand.CanExecute(null));
            tree.RemoveDeviceCommand.Execute(null);
            Assert.Null(Plc.Cartridge1);
            tree.Dispose();
            GC.KeepAlive(listener);
            GC.KeepAlive(commandListener);
        }

        [Fact]
        public void EveryNodeTheTreeBuildsIsSelectedInTheHardwareViewWithoutThrowing()
        {
            DropFromCatalogue("JM-X4AI", -1);
            DropFromCatalogue("JM-X2AO", 1);
            _hardware.DraggedDevice = new CartridgeObject("JM-KSL");
            _hardware.DragOverPosition = 100;
            _hardware.PlaceCartridgeCommandExecute();
            var line = new SerialLineController(true, Plc, Plc.Cpu, Plc.SerialLineConfiguration, 1, Protocol.ModbusSerialLineIO);
            ((SerialLineProtocolIoScannerViewModel)line.SerialLineConfiguration).AddDeviceCommand.Execute(null);
            line.ApplyCommandExecute();
            var modbus = new EthernetController(Plc.Cpu.EthernetConfiguration.ModbusTcpSlave);
            ((ModbusViewModel)modbus.ViewModel).AddRemoteServerCommand.Execute(null);
            modbus.ApplyCommandExecute();

            var tree = new ModuleHardwareTreePresenter();
            var types = tree.HardwareTreeViewModel.AllNodes.Select(n => n.Type).Distinct().ToList();
            Assert.Contains(ModuleHardwareTreeItemType.SerialIoScanner, types);
            Assert.Contains(ModuleHardwareTreeItemType.SerialLineDeviceSlave, types);
            Assert.Contains(ModuleHardwareTreeItemType.ModbusDeviceSlave, types);
            Assert.Contains(ModuleHardwareTreeItemType.AnalogOutput, types);
            // Each case of the hardware view sets its page type first; the default case throws.
            // Only a cartridge's own nodes and its serial line's select its slot.
            const ConfigurationViewType none = (ConfigurationViewType)(-1);
            foreach (var node in tree.HardwareTreeViewModel.AllNodes.ToList())
            {
                _hardware.CurrentConfigurationType = none;
                _hardware.SelectedIndex = 0;
                tree.HardwareTreeViewModel.SelectedItem = node;
                tree.PublishSelectionChange();
                Assert.NotEqual(none, _hardware.CurrentConfigurationType);
                Assert.Equal(node.HardwareDeviceViewModel.DeviceObject is CartridgeObject || node.Entity == Plc.Cartridge1.AdditionalSerialLineConfiguration, _hardware.SelectedIndex >= 100);
            }
            tree.Dispose();
        }

        [Fact]
        public void CatalogueListsTheDevicesAndItsDragCarriesTheReferenceTheConfigurationAdds()
        {
            var catalogue = new ModuleCatalogController();
            var item = catalogue.Items.Single(i => i.Reference == "JM-X2AO");
            var dragged = catalogue.CreateDraggedObject(item);
            DropFromCatalogue(dragged.Value, -1);
            Assert.Equal("JM-X2AO", Plc.Extensions.Single().Reference);
            Assert.Contains(catalogue.Items, i => i.Family == "Cpu");
            catalogue.Dispose();
        }

        [Fact]
        public void DeviceInformationAndTheInputGridsFieldsReachTheController()
        {
            var device = new DeviceController(_hardware.PlcViewModel, null, ConfigurationViewType.DeviceStartupView);
            Assert.Equal("14 DI, 10 DO, 2 AI", device.IoSummary);

            // A counter first, applied on its page: the input page then saves a latch on another
            // input, the counter's inputs being unfiltered as the page's rule wants them.
            var hsc = new HighSpeedCounterController(Plc.Cpu);
            hsc.Items[0].Type = HscViewModelTypeEnum.DUAL_PHASE;
            hsc.Items[0].Preset = 500;
            hsc.ApplyAllCommandExecute();
            var inputs = new DiscretInputController(Plc.Cpu);
            inputs.SelectedDataObjectVm = inputs.Items[6];
            inputs.SelectedDataObjectVm.DIFiltering = InputFilterEnum.Filter12ms;
            inputs.SelectedDataObjectVm.DILatch = true;
            Assert.True(inputs.ApplyAllCommandCanExecute());
            inputs.ApplyAllCommandExecute();
            Assert.Equal(InputFilterEnum.Filter12ms, Plc.Cpu.DigitalInputs[6].Filter);
            Assert.True(Plc.Cpu.DigitalInputs[6].Latch);
        }

        [Fact]
        public void CounterAndPulseGeneratorApplyToTheController()
        {
            // The page's Apply runs only while its command can: a counting mode needs a preset,
            // and a counter may not take another's inputs.
            var hsc = new HighSpeedCounterController(Plc.Cpu);
            hsc.Items[0].Type = HscViewModelTypeEnum.DUAL_PHASE;
            Assert.False(hsc.ApplyAllCommandCanExecute());
            hsc.Items[0].Preset = 500;
            hsc.Items[1].Type = HscViewModelTypeEnum.FREQMETER;
            Assert.False(hsc.ApplyAllCommandCanExecute());
            hsc.Items[1].Type = HscViewModelTypeEnum.NotConfigured;
            Assert.True(hsc.ApplyAllCommandCanExecute());
            hsc.ApplyAllCommandExecute();
            Assert.Equal(HscViewModelTypeEnum.DUAL_PHASE, Plc.Cpu.HighSpeedCounters[0].Type);
            Assert.True(new DiscretInputController(Plc.Cpu).Items[1].IsUsedByHsc);

            var pto = new PulseTrainOutputController(Plc.Cpu);
            pto.Items[0].Type = PtoTypeEnum.PWM;
            pto.Items[0].Frequency = 200000;
            Assert.False(pto.ApplyAllCommandCanExecute());
            pto.Items[0].Frequency = 1000;
            Assert.True(pto.ApplyAllCommandCanExecute());
            pto.ApplyAllCommandExecute();
            Assert.Equal(PtoTypeEnum.PWM, Plc.Cpu.PulseTrainOutputs[0].Type);
        }

        [Fact]
        public void AModbusMasterLineOpenedFromItsScannerNodeKeepsItsProtocolAndTakesADeviceWithChannels()
        {
            // The line's page sets the protocol.
            var line = new SerialLineController(Plc.Cpu, Plc.SerialLineConfiguration, 1);
            line.SerialLineConfiguration.Protocol = Protocol.ModbusSerialLineMaster;
            line.ApplyCommandExecute();

            // Opened from its I/O scanner node, the editor asks for the line's Modbus master: nothing to apply.
            line = new SerialLineController(true, Plc, Plc.Cpu, Plc.SerialLineConfiguration, 1, Protocol.ModbusSerialLineMaster);
            Assert.False(line.ApplyCommandCanExecute());
            var scanner = (SerialLineProtocolIoScannerViewModel)line.SerialLineConfiguration;
            scanner.AddDeviceCommand.Execute(null);
            var device = scanner.Devices.Single();
            device.SlaveAddress = 0;
            Assert.False(line.ApplyCommandCanExecute());
            device.SlaveAddress = 7;

            // The channels assistant as its view opens it: a copy, then "+" and the advanced fields.
            var channels = device.ChannelsAssistantViewModel;
            channels.ViewModelBase = (IoScannerChannelsAssistantViewModel)channels.Clone();
            channels.AddChannelCommand.Execute(null);
            channels.Channels.Single().ChannelAdvancedAssistantViewModel.ReadLength = 2;
            Assert.True(line.ApplyCommandCanExecute());
            line.ApplyCommandExecute();

            var stored = Plc.SerialLineConfiguration.Devices.Single();
            Assert.Equal(Protocol.ModbusSerialLineMaster, Plc.SerialLineConfiguration.Protocol);
            Assert.Equal(7, stored.SlaveAddress);
            Assert.Equal(2, new IoScannerDeviceViewModel(stored).ChannelsAssistantViewModel.Channels.Single().ChannelAdvancedAssistantViewModel.ReadLength);

            // With no device selected, the scanner page (SerialLinePresenter.SelectDevice) points
            // the tree at the scanner's node, the page that adds devices.
            var tree = new ModuleHardwareTreePresenter();
            PresenterHelper.Publish<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(
                new HardwareTreeViewCommandEventArgs(RequestedCommand.SetSelectedProtocol, Plc.SerialLineConfiguration));
            Assert.Equal(ModuleHardwareTreeItemType.SerialIoScanner, tree.HardwareTreeViewModel.SelectedItem.Type);

            // A serial cartridge in each slot of each controller of the catalogue that takes one:
            // each cartridge's line has its node on port 2, the port the hardware view's cartridge
            // line opens and, beyond the controller's own lines, the editor opens on the cartridge;
            // the node shows the cartridge's slot.
            foreach (var cpu in ServiceLocator.Current.GetInstance<ICatalogueService>().Items.Where(i => i.Family == "Cpu" && i.CartridgeSlots > 0).ToList())
            {
                _hardware.SetController(cpu.Reference);
                for (int slot = 1; slot <= cpu.CartridgeSlots; slot++)
                {
                    _hardware.DraggedDevice = new CartridgeObject("JM-KSL");
                    _hardware.DragOverPosition = slot * 100;
                    _hardware.PlaceCartridgeCommandExecute();
                }
                foreach (var cartridge in new[] { Plc.Cartridge1, Plc.Cartridge2 }.Where(c => c != null))
                {
                    var node = tree.HardwareTreeViewModel.AllNodes.Single(n => n.Type == ModuleHardwareTreeItemType.SerialLine && n.Entity == cartridge.AdditionalSerialLineConfiguration);
                    Assert.True(node.PortNumber == 2 && node.PortNumber > cpu.SerialLines);
                    tree.HardwareTreeViewModel.SelectedItem = node;
                    tree.PublishSelectionChange();
                    Assert.Equal(cartridge.Slot * 100, _hardware.SelectedIndex);
                }
            }
            tree.Dispose();
        }

        [Fact]
        public void ARemoteServersAddressEditedAgainEnablesApplyAndIsStored()
        {
            var modbus = new EthernetController(Plc.Cpu.EthernetConfiguration.ModbusTcpSlave);
            var servers = (ModbusViewModel)modbus.ViewModel;
            servers.AddRemoteServerCommand.Execute(null);
            servers.RemoteServers[0].IpAddress = "10.0.0.20";
            servers.AddRemoteServerCommand.Execute(null);
            servers.RemoteServers[1].IpAddress = "10.0.0.20";
            Assert.False(modbus.ApplyCommandCanExecute());
            servers.RemoteServers[1].IpAddress = "10.0.0.30";
            modbus.ApplyCommandExecute();

            modbus = new EthernetController(Plc.Cpu.EthernetConfiguration.ModbusTcpSlave);
            ((ModbusViewModel)modbus.ViewModel).RemoteServers[0].IpAddress = "10.0.0.21";
            Assert.True(modbus.ApplyCommandCanExecute());
            modbus.ApplyCommandExecute();
            Assert.Equal("10.0.0.21", Plc.Cpu.EthernetConfiguration.ModbusTcpSlave.RemoteServers[0].IpAddress);

            // Cancel, with EthernetPresenter's handler that reads the changed property's name.
            servers = (ModbusViewModel)modbus.ViewModel;
            servers.PropertyChanged += (sender, e) => e.PropertyName.Equals("SelectedRemoteServer");
            servers.RemoteServers[0].IpAddress = "10.0.0.22";
            modbus.CancelCommandExecute();
            Assert.Equal("10.0.0.21", servers.RemoteServers[0].IpAddress);
            Assert.False(modbus.CancelCommandCanExecute());
        }

        [Fact]
        public void ConsumptionPanelFollowsTheConfigurationAndErrorsAreShown()
        {
            var consumption = new ConsumptionController(_hardware.PlcViewModel.LocalIoBusConsumption);
            var errors = new ErrorsController(_hardware.PlcViewModel);
            Assert.False(errors.IsTitlePresent);
            DropFromCatalogue("JM-XPS", -1);
            DropFromCatalogue("JM-X2AO", 1);
            Assert.Equal(10, _hardware.PlcViewModel.LocalIoBusConsumption.Power5VTotalConsumption);
            Assert.Equal(45, _hardware.PlcViewModel.LocalIoBusConsumption.ExpanderPower5VTotalConsumption);
            Assert.Equal(240, _hardware.PlcViewModel.LocalIoBusConsumption.ExpanderPower24VCapacities);

            for (int i = 0; i < 4; i++)
            {
                DropFromCatalogue("JM-X2AO", 1);
            }
            Assert.Equal(225, _hardware.PlcViewModel.LocalIoBusConsumption.ExpanderPower5VTotalConsumption);
            Assert.True(errors.IsTitlePresent);
            Assert.Contains(errors.ErrorDisplay, e => e.Message.Contains("expander") && e.Message.Contains("24 V"));
            consumption.UnsubscribeEvent();
            errors.UnsubscribeEvent();
        }
    }
}
