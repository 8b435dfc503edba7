/*
 * Chooses which configuration sub-presenter a module editor pane shows for the item currently
 * selected in a hardware tree. The constructor subscribes to item-change and tree-command events
 * and starts on a device startup presenter. On each item change it first asks the user to apply or
 * cancel pending edits, then releases and disposes the current sub-presenter and builds a new one
 * from the item type, often after a serial-line or Modbus TCP attempt driven by the port number.
 * Copy and paste requests from the tree go to the current sub-presenter, while key events and the
 * attached view also go to the hardware configuration presenter.
 */
using System;
using System.Windows.Input;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using UserNotification = JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor
{
    public class ModuleEditorPresenter : JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ModuleEditorController
    {
        #region Attributes

        /// <summary>
        /// Active sub-presenter, replaced on each item change. The apply, cancel, copy and paste
        /// commands read from here always belong to whichever presenter is current.
        /// </summary>
        private IPresenterConfiguration _presenterConfiguration;
        private HardwareConfigurationPresenter _hardwareConfigurationPresenter;
        /// <summary>
        /// Re-entrancy guard that stays set while the save question is shown and the chosen apply
        /// or cancel command runs. Any item-change event arriving in that window is dropped, so the
        /// prompt cannot reopen inside itself.
        /// </summary>
        private bool _isConfigurationItemChanging;

        #endregion

        #region Properties

        public IPresenterConfiguration PresenterConfiguration
        {
            get { return _presenterConfiguration; }
            set
            {
                // Notification fires only when the reference differs, so assigning the same
                // presenter again leaves bindings untouched.
                if (_presenterConfiguration != value)
                {
                    _presenterConfiguration = value;
                    RaisePropertyChanged("PresenterConfiguration");
                }
            }
        }

        /// <summary>
        /// Owns the PLC view model that most device, errors and consumption presenters below are
        /// built from.
        /// </summary>
        public HardwareConfigurationPresenter HardwareConfigurationPresenter
        {
            get { return _hardwareConfigurationPresenter; }
            set
            {
                if (_hardwareConfigurationPresenter != value)
                {
                    _hardwareConfigurationPresenter = value;
                    RaisePropertyChanged("HardwareConfigurationPresenter");
                }
            }
        }

        /// <summary>
        /// Returns null instead of throwing when no sub-presenter exists, so a binding simply gets
        /// no command.
        /// </summary>
        public ICommand ApplyAllCommand
        {
            get { return _presenterConfiguration == null ? null : _presenterConfiguration.ApplyAllCommand; }
        }

        public ICommand CancelAllCommand
        {
            get { return _presenterConfiguration == null ? null : _presenterConfiguration.CancelAllCommand; }
        }

        #endregion

        #region Constructor / Destructor

        public ModuleEditorPresenter()
        {
            // Both handlers ask for ThreadOption.UIThread delivery because they open dialogs and
            // swap view-bound presenters.
            PresenterHelper.Suscribe<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(CurrentConfigurationItemChange, ThreadOption.UIThread);
            PresenterHelper.Suscribe<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(HardwareTreeViewCommandHandler, ThreadOption.UIThread);
            // Created before any item change can arrive, because the switch below reads its
            // PlcViewModel in many cases.
            _hardwareConfigurationPresenter = new HardwareConfigurationPresenter();
            // Init presenter
            CurrentConfigurationType = ConfigurationViewType.DeviceStartupView;
            // Placeholder with no view model and no device, shown until the first item change
            // builds a real presenter.
            PresenterConfiguration = new DevicePresenter(null, null, ConfigurationViewType.DeviceStartupView);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Chooses the serial-line entity for a port from the number of serial lines the CPU's
        /// catalogue item declares. A port within that count maps 1 to the PLC's serial line and 2
        /// to the CPU's additional one. A higher port goes to the first cartridge that has an
        /// additional serial line, trying Cartridge1 before Cartridge2. For example, a CPU with one
        /// line asked for port 2 gives 2 &gt; 1, so the cartridge branch runs. The view type is set
        /// in every case, even when no presenter is built.
        /// </summary>
        private void InstanciateSerialLinePresenter(CurrentConfigurationItemChangeEventArgs args, ConfigurationViewType config, JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine.Protocol protocol)
        {
            CurrentConfigurationType = config;
            int nbSerialLinePort = CatalogHelper.GetSerialLineNumber(ServiceLocator.Current.GetInstance<ICatalogueService>().GetCatalogueItem(CurrentProject.HardwareConfiguration.Plc.Cpu.Reference));
            // A port of 3 or more that is still within the count matches no case, so
            // PresenterConfiguration keeps its previous value.
            if (args.SerialLinePortNumber <= nbSerialLinePort)
            {
                switch (args.SerialLinePortNumber)
                {
                    case 1:
                        PresenterConfiguration = new SerialLinePresenter(CurrentProject.HardwareConfiguration.Plc, CurrentProject.HardwareConfiguration.Plc.Cpu, CurrentProject.HardwareConfiguration.Plc.SerialLineConfiguration, args.SerialLinePortNumber, args.SelectedDevice, protocol) {AttachedView = AttachedView};
                        break;
                    case 2:
                        PresenterConfiguration = new SerialLinePresenter(CurrentProject.HardwareConfiguration.Plc, CurrentProject.HardwareConfiguration.Plc.Cpu, CurrentProject.HardwareConfiguration.Plc.Cpu.AdditionalSerialLineConfiguration, args.SerialLinePortNumber, args.SelectedDevice, protocol) {AttachedView = AttachedView};
                        break;
                }
            }
            else
            {
                if (CurrentProject.HardwareConfiguration.Plc.Cartridge1 != null && CurrentProject.HardwareConfiguration.Plc.Cartridge1.AdditionalSerialLineConfiguration != null)
                {
                    PresenterConfiguration = new SerialLinePresenter(CurrentProject.HardwareConfiguration.Plc, CurrentProject.HardwareConfiguration.Plc.Cartridge1, CurrentProject.HardwareConfiguration.Plc.Cartridge1.AdditionalSerialLineConfiguration, args.SerialLinePortNumber, args.SelectedDevice, protocol) {AttachedView = AttachedView};
                }
                else if (CurrentProject.HardwareConfiguration.Plc.Cartridge2 != null && CurrentProject.HardwareConfiguration.Plc.Cartridge2.AdditionalSerialLineConfiguration != null)
                {
                    PresenterConfiguration = new SerialLinePresenter(CurrentProject.HardwareConfiguration.Plc, CurrentProject.HardwareConfiguration.Plc.Cartridge2, CurrentProject.HardwareConfiguration.Plc.Cartridge2.AdditionalSerialLineConfiguration, args.SerialLinePortNumber, args.SelectedDevice, protocol) {AttachedView = AttachedView};
                }
            }

            // SelectDevice runs on whatever SerialLinePresenter is current afterwards. That
            // includes one left from before when no new presenter was built here.
            var serialLinePresenter = PresenterConfiguration as SerialLinePresenter;
            if (serialLinePresenter != null)
            {
                ((SerialLinePresenter)PresenterConfiguration).SelectDevice(args.SelectedDevice);
            }
        }

        /// <summary>
        /// Routes by port number. Ports 1 and 2 go to serial-line handling, and port 3 builds a
        /// Modbus TCP slave Ethernet presenter that ignores the config and protocol arguments. Any
        /// other number, including 0, changes neither the view type nor the presenter.
        /// </summary>
        private void InstanciatePresenter(CurrentConfigurationItemChangeEventArgs args, ConfigurationViewType config, JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine.Protocol protocol)
        {
            switch (args.SerialLinePortNumber)
            {
                case 1:
                    InstanciateSerialLinePresenter(args, config, protocol);
                    break;
                case 2:
                    InstanciateSerialLinePresenter(args, config, protocol);
                    break;
                case 3:
                    CurrentConfigurationType = ConfigurationViewType.ModbusSlaveView;
                    PresenterConfiguration = new EthernetPresenter(CurrentProject.HardwareConfiguration.Plc.Cpu.EthernetConfiguration.ModbusTcpSlave, args.SelectedDevice) {AttachedView = AttachedView};
                    ((EthernetPresenter)PresenterConfiguration).SelectConnectedDevice(args.SelectedDevice);
                    break;
            }
        }

        /// <summary>
        /// Event flow has three stages: early exits, an optional save prompt, and rebuilding the
        /// presenter for the selected item type.
        /// </summary>
        void CurrentConfigurationItemChange(CurrentConfigurationItemChangeEventArgs args)
        {
            // Events that carry DoRefreshModuleEditor false are ignored entirely, including the
            // pending-changes prompt.
            if (!args.DoRefreshModuleEditor)
            {
                return;
            }

            if (_isConfigurationItemChanging)
            {
                return;
            }

            // A true CanExecute on ApplyAllCommand is what counts as having pending edits. The
            // prompt also needs a cancel command and a view to ask through.
            if (PresenterConfiguration != null && PresenterConfiguration.ApplyAllCommand != null &&
                    PresenterConfiguration.ApplyAllCommand.CanExecute(null) && PresenterConfiguration.CancelAllCommand != null && AttachedView != null && args != null)
            {
                // Only changes coming from the hardware tree or the hardware configuration
                // presenter trigger the prompt. Other senders switch without asking.
                if (args.Sender is IHardwareTreePresenter || args.Sender is HardwareConfigurationPresenter)
                {
                    _isConfigurationItemChanging = true;
                    UserNotification.QuestionResponses questionResponses =
                                    AttachedView.Ask(LocalizationResources.SavePendingChangeQuestionMsg,
                                        LocalizationResources.SavePendingChangeQuestionTitle,
                                        UserNotification.InformationLevel.Warning,
                                        UserNotification.QuestionResponses.Ok | UserNotification.QuestionResponses.Cancel);
                    // Ok applies the edits. Any other answer, including Cancel, discards them
                    // through CancelAllCommand.
                    if (questionResponses == UserNotification.QuestionResponses.Ok)
                    {
                        PresenterConfiguration.ApplyAllCommand.Execute(null);
                    }
                    else
                    {
                        PresenterConfiguration.CancelAllCommand.Execute(null);
                    }
                    args.SelectedDevice = null; //As apply all has changed the device, we are not interested anymore to continue.
                    // Cleared only after the chosen command returns, so events raised during apply
                    // or cancel are still ignored.
                    _isConfigurationItemChanging = false;
                }
            }

            // Events this presenter raises itself never rebuild the pane. For other senders the
            // old presenter unsubscribes first and is then disposed, so it stops reacting to
            // events before its resources go.
            if (args != null && args.Sender != this)
            {
                //release subscription
                var releaseEvent = PresenterConfiguration as IReleaseEvent;
                if(releaseEvent != null)
                {
                    releaseEvent.UnsubscribeEvent();
                }

                //dispose the view model
                var disposable = PresenterConfiguration as IDisposable;
                if(disposable != null)
                {
                    disposable.Dispose();
                }

                // Every case sets CurrentConfigurationType before assigning the presenter, and
                // each new presenter receives the attached view.
                switch (args.Type)
                {
                    // Selecting the tree root shows the errors list for the whole PLC view model.
                    case ModuleHardwareTreeItemType.TreeView:
                        CurrentConfigurationType = ConfigurationViewType.ErrorsView;
                        PresenterConfiguration = new ErrorsPresenter(_hardwareConfigurationPresenter.PlcViewModel) {AttachedView = AttachedView};
                        break;
                    case ModuleHardwareTreeItemType.Controller:
                        // InstanciatePresenter runs first, so a port number in args can still
                        // build a serial-line or Modbus TCP presenter and select its device. The
                        // assignment below then replaces it, so the pane ends on the module
                        // startup view. Several cases below repeat this pattern.
                        InstanciatePresenter(args, ConfigurationViewType.ScannerDeviceStartupView, JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine.Protocol.ModbusSerialLineMaster);
                        CurrentConfigurationType = ConfigurationViewType.ModuleStartupView;
                        PresenterConfiguration = new DevicePresenter(_hardwareConfigurationPresenter.PlcViewModel, args.Device, ConfigurationViewType.ModuleStartupView) {AttachedView = AttachedView};
                        break;
                    // These three item types share the PLC startup view and pass no device.
                    case ModuleHardwareTreeItemType.Plc:
                    case ModuleHardwareTreeItemType.Controller000:
                    case ModuleHardwareTreeItemType.InternalLogicController:
                        CurrentConfigurationType = ConfigurationViewType.PlcStartupView;
                        PresenterConfiguration = new DevicePresenter(_hardwareConfigurationPresenter.PlcViewModel, null, ConfigurationViewType.PlcStartupView) {AttachedView = AttachedView};
                        break;
                    case ModuleHardwareTreeItemType.CPU:
                        InstanciatePresenter(args, ConfigurationViewType.ScannerDeviceStartupView, JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine.Protocol.ModbusSerialLineMaster);
                        // The runtime type of args.Device picks the view: a CpuDeviceObject gets
                        // the CPU discrete inputs view, anything else the expansion one.
                        CurrentConfigurationType = args.Device is CpuDeviceObject ? ConfigurationViewType.CpuDiscreteInputs : ConfigurationViewType.ExpDiscreteInputs;
                        DiscretInputPresenter discreteInputPresenter = new DiscretInputPresenter(args.Device) {AttachedView = AttachedView};
                        PresenterConfiguration = discreteInputPresenter;
                        break;
                    case ModuleHardwareTreeItemType.CPU10:
                        InstanciatePresenter(args, ConfigurationViewType.ScannerDeviceStartupView, JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine.Protocol.ModbusSerialLineMaster);
                        // Same runtime-type choice as for inputs, applied to discrete outputs.
                        CurrentConfigurationType = args.Device is CpuDeviceObject ? ConfigurationViewType.CpuDiscreteOutputs : ConfigurationViewType.ExpDiscreteOutputs;
                        DiscretOutputPresenter discreteOutputPresenter = new DiscretOutputPresenter(args.Device) {AttachedView = AttachedView};
                        PresenterConfiguration = discreteOutputPresenter;
                        break;
                    case ModuleHardwareTreeItemType.CPU20:
                        InstanciatePresenter(args, ConfigurationViewType.ScannerDeviceStartupView, JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine.Protocol.ModbusSerialLineMaster);
                        // Analog inputs on the CPU use the CPU view type; Expansion20 below uses
                        // the expansion view type with the same presenter class.
                        CurrentConfigurationType = ConfigurationViewType.CpuAnalogInputs;
                        var inputsitemViewModel = new IoPresenter(args.Device, CurrentConfigurationType) {AttachedView = AttachedView};
                        PresenterConfiguration = inputsitemViewModel;
                        break;
                    case ModuleHardwareTreeItemType.Expansion20:
                        InstanciatePresenter(args, ConfigurationViewType.ScannerDeviceStartupView, JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine.Protocol.ModbusSerialLineMaster);
                        CurrentConfigurationType = ConfigurationViewType.ExpAnalogInputs;
                        var inputItemViewModel = new IoPresenter(args.Device, CurrentConfigurationType) {AttachedView = AttachedView};
                        PresenterConfiguration = inputItemViewModel;
                        break;
                    case ModuleHardwareTreeItemType.CartridgeAnalogIo1Slot:
                    case ModuleHardwareTreeItemType.CartridgeAnalogIo2Slots:
                        // The hardware view names no device for an analog cartridge: the slot's.
                        CurrentConfigurationType = ConfigurationViewType.ExpAnalogInputs;
                        // Only the 1-slot type maps to Cartridge1; the 2-slots type always maps to
                        // Cartridge2.
                        PresenterConfiguration = new IoPresenter(args.Type == ModuleHardwareTreeItemType.CartridgeAnalogIo1Slot ? CurrentProject.HardwareConfiguration.Plc.Cartridge1 : CurrentProject.HardwareConfiguration.Plc.Cartridge2, CurrentConfigurationType) {AttachedView = AttachedView};
                        break;
                    case ModuleHardwareTreeItemType.Expansion21:
                        InstanciatePresenter(args, ConfigurationViewType.ScannerDeviceStartupView, JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine.Protocol.ModbusSerialLineMaster);
                        CurrentConfigurationType = ConfigurationViewType.ExpAnalogOutputs;
                        var outputItemViewModel = new IoPresenter(args.Device, CurrentConfigurationType) {AttachedView = AttachedView};
                        PresenterConfiguration = outputItemViewModel;
                        break;
                    case ModuleHardwareTreeItemType.Power5:
                        InstanciatePresenter(args, ConfigurationViewType.ScannerDeviceStartupView, JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine.Protocol.ModbusSerialLineMaster);
                        // The IoPresenter is built with the I/O scanner view type, taken from
                        // CurrentConfigurationType just set above.
                        CurrentConfigurationType = ConfigurationViewType.IoScannerView;
                        var pluggedDeviceItemViewModel = new IoPresenter(args.Device, CurrentConfigurationType) { AttachedView = AttachedView };
                        PresenterConfiguration = pluggedDeviceItemViewModel;
                        break;
                    case ModuleHardwareTreeItemType.ModbusSerialIoDevice:
                        // Serial I/O devices attempt the presenter with the ModbusSerialLineIO
                        // protocol, then replace it with an IoPresenter that uses the CPU analog
                        // outputs view type.
                        InstanciatePresenter(args, ConfigurationViewType.AnalogIoView, JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine.Protocol.ModbusSerialLineIO);
                        CurrentConfigurationType = ConfigurationViewType.CpuAnalogOutputs;
                        var serialIoItemViewModel = new IoPresenter(args.Device, CurrentConfigurationType) { AttachedView = AttachedView };
                        PresenterConfiguration = serialIoItemViewModel;
                        break;
                    case ModuleHardwareTreeItemType.SerialLine:
                        // Port 1 maps to SerialLine1View and any other port to SerialLine2View.
                        // Port 3 never uses that choice, because InstanciatePresenter sends it to
                        // the Modbus TCP branch. For example, port 2 builds a serial-line
                        // presenter with protocol None for the CPU's additional line, when the
                        // catalogue counts two lines.
                        InstanciatePresenter(args, args.SerialLinePortNumber == 1 ? ConfigurationViewType.SerialLine1View : ConfigurationViewType.SerialLine2View, JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine.Protocol.None);
                        break;
                    case ModuleHardwareTreeItemType.ModbusSerialIoManager:
                        // The manager and slave cases below only call InstanciatePresenter, so
                        // their presenter comes entirely from the port number and protocol passed.
                        InstanciatePresenter(args, ConfigurationViewType.AnalogIoView, JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine.Protocol.ModbusSerialLineIO);
                        break;
                    case ModuleHardwareTreeItemType.AsciiManager:
                        InstanciatePresenter(args, ConfigurationViewType.AsciiView, JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine.Protocol.Ascii);
                        break;
                    case ModuleHardwareTreeItemType.ModbusSerialSlave:
                        InstanciatePresenter(args, ConfigurationViewType.ModbusSerialSlaveView, JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine.Protocol.ModbusSerialLineSlave);
                        break;
                    case ModuleHardwareTreeItemType.SerialIoScanner:
                    case ModuleHardwareTreeItemType.SerialIoScannerDevice:
                    case ModuleHardwareTreeItemType.SerialIoScannerChannel:
                    case ModuleHardwareTreeItemType.SerialIoScannerConsumption:
                        InstanciatePresenter(args, ConfigurationViewType.ScannerDeviceStartupView, JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine.Protocol.ModbusSerialLineMaster);
                        // Only the consumption node replaces the result, using a scanner view
                        // model built from args.SelectedDevice; this may be null if the prompt
                        // above ran. The other scanner nodes keep what InstanciatePresenter
                        // produced.
                        if (args.Type == ModuleHardwareTreeItemType.SerialIoScannerConsumption)
                        {
                            CurrentConfigurationType = ConfigurationViewType.IOStartupView;
                            var serialIoScannerConfig = IoScannerVmHelper.ViewModelFromEntity(args.SelectedDevice);
                            PresenterConfiguration = new ConsumptionPresenter(serialIoScannerConfig.LocalIoBusConsumption) {AttachedView = AttachedView};
                        }
                        break;
                    case ModuleHardwareTreeItemType.Diagnostics:
                        CurrentConfigurationType = ConfigurationViewType.HighSpeedCountersView;
                        // The presenter here and in the next case is built from the project's CPU
                        // entity, not from args.Device.
                        PresenterConfiguration = new HighSpeedCountersPresenter(CurrentProject.HardwareConfiguration.Plc.Cpu) {AttachedView = AttachedView};
                        break;
                    case ModuleHardwareTreeItemType.ConfigurationParameter:
                        CurrentConfigurationType = ConfigurationViewType.PulseTrainOutputView;
                        PresenterConfiguration = new PulseTrainOutputPresenter(CurrentProject.HardwareConfiguration.Plc.Cpu) {AttachedView = AttachedView};
                        break;
                    case ModuleHardwareTreeItemType.Power:
                    case ModuleHardwareTreeItemType.Cartridge1:
                    case ModuleHardwareTreeItemType.Cartridge2:
                        CurrentConfigurationType = ConfigurationViewType.DeviceStartupView;
                        // Power supplies and both cartridges share the generic device startup
                        // presenter for the selected device.
                        PresenterConfiguration = new DevicePresenter(_hardwareConfigurationPresenter.PlcViewModel, args.Device, ConfigurationViewType.DeviceStartupView) {AttachedView = AttachedView} ;
                        break;
                    case ModuleHardwareTreeItemType.Power0:
                        CurrentConfigurationType = ConfigurationViewType.IOStartupView;
                        // Power0 shows consumption for the local I/O bus of the whole PLC view
                        // model, not of a selected device.
                        PresenterConfiguration = new ConsumptionPresenter(_hardwareConfigurationPresenter.PlcViewModel.LocalIoBusConsumption) {AttachedView = AttachedView};
                        break;
                    case ModuleHardwareTreeItemType.Ethernet:
                        CurrentConfigurationType = ConfigurationViewType.EthernetView;
                        PresenterConfiguration = new EthernetPresenter(CurrentProject.HardwareConfiguration.Plc.Cpu.EthernetConfiguration, args.SelectedDevice) {AttachedView = AttachedView};
                        break;
                    case ModuleHardwareTreeItemType.EtherNetIP:
                        CurrentConfigurationType = ConfigurationViewType.EthernetIPView;
                        PresenterConfiguration = new EthernetPresenter(CurrentProject.HardwareConfiguration.Plc.Cpu.EthernetConfiguration.EthernetIpEntity, args.SelectedDevice) {AttachedView = AttachedView};
                        break;
                    case ModuleHardwareTreeItemType.DeviceNetwork4:
                    case ModuleHardwareTreeItemType.ModbusDeviceSlave:
                    case ModuleHardwareTreeItemType.AnalogIO:
                    case ModuleHardwareTreeItemType.AdditionalSerialLineConfiguration:
                    case ModuleHardwareTreeItemType.SMTP:
                        CurrentConfigurationType = ConfigurationViewType.ModbusSlaveView;
                        // These five types share the Modbus TCP slave presenter.
                        // SelectConnectedDevice highlights the selected device, which may be null
                        // if the prompt above ran.
                        PresenterConfiguration = new EthernetPresenter(CurrentProject.HardwareConfiguration.Plc.Cpu.EthernetConfiguration.ModbusTcpSlave, args.SelectedDevice) {AttachedView = AttachedView};
                        ((EthernetPresenter)PresenterConfiguration).SelectConnectedDevice(args.SelectedDevice);
                        // AnalogIO then replaces that presenter with a consumption presenter built
                        // from args.SelectedDevice.
                        if (args.Type == ModuleHardwareTreeItemType.AnalogIO)
                        {
                            CurrentConfigurationType = ConfigurationViewType.IOStartupView;
                            var ioScannerConfig = IoScannerVmHelper.ViewModelFromEntity(args.SelectedDevice);
                            PresenterConfiguration = new ConsumptionPresenter(ioScannerConfig.LocalIoBusConsumption) {AttachedView = AttachedView};
                        }
                        break;
                    case ModuleHardwareTreeItemType.DiscreteIO:
                        CurrentConfigurationType = ConfigurationViewType.DiscreteIOView;
                        PresenterConfiguration = new DevicePresenter(_hardwareConfigurationPresenter.PlcViewModel, args.Device, ConfigurationViewType.DiscreteIOView) { AttachedView = AttachedView };
                        break;
                    case ModuleHardwareTreeItemType.ConfigurationChannel:
                        CurrentConfigurationType = ConfigurationViewType.ConfigurationChannelView;
                        PresenterConfiguration = new DevicePresenter(_hardwareConfigurationPresenter.PlcViewModel, args.Device, ConfigurationViewType.ConfigurationChannelView) { AttachedView = AttachedView };
                        break;
                    case ModuleHardwareTreeItemType.EthernetDefinition:
                        CurrentConfigurationType = ConfigurationViewType.EthernetDefinitionView;
                        // Ethernet definition and slave subnet views pass no device, so they show
                        // data from the PLC view model only.
                        PresenterConfiguration = new DevicePresenter(_hardwareConfigurationPresenter.PlcViewModel, null, ConfigurationViewType.EthernetDefinitionView) { AttachedView = AttachedView };
                        break;
                    case ModuleHardwareTreeItemType.SlavesSubnet1:
                        CurrentConfigurationType = ConfigurationViewType.SlavesView;
                        PresenterConfiguration = new DevicePresenter(_hardwareConfigurationPresenter.PlcViewModel, null, ConfigurationViewType.SlavesView) { AttachedView = AttachedView };
                        break;
                    default:
                        // Any item type without a case throws, so adding a
                        // ModuleHardwareTreeItemType value needs a matching case here.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
        
        /// <summary>
        /// Forwards tree copy and paste requests to the current sub-presenter, running a command
        /// only when it exists and CanExecute allows it. Other RequestedCommand values and null
        /// arguments are ignored.
        /// </summary>
        private void HardwareTreeViewCommandHandler(HardwareTreeViewCommandEventArgs eventArgs)
        {
            if (eventArgs != null)
            {
                if (eventArgs.RequestedCommand == RequestedCommand.CopyCommand)
                {
                    if (_presenterConfiguration.CopyConfigurationCommand != null && _presenterConfiguration.CopyConfigurationCommand.CanExecute(null))
                    {
                        _presenterConfiguration.CopyConfigurationCommand.Execute(null);
                    }
                }
                else if (eventArgs.RequestedCommand == RequestedCommand.PasteCommand)
                {
                    if (_presenterConfiguration.PasteConfigurationCommand != null && _presenterConfiguration.PasteConfigurationCommand.CanExecute(null))
                    {
                        _presenterConfiguration.PasteConfigurationCommand.Execute(null);
                    }
                }
            }
        }

        /// <summary>
        /// Key handling goes only to the hardware configuration presenter, not to the current
        /// sub-presenter.
        /// </summary>
        public void ExternKeyCommand(KeyEventArgs e)
        {
            HardwareConfigurationPresenter.ExternKeyCommand(e);
        }

        /// <summary>
        /// Both presenters share one view so that each can show dialogs. Only presenters built
        /// after this call receive it through their initializers. The current sub-presenter keeps
        /// the view it had.
        /// </summary>
        public void SetAttachedView(IModuleEditorView editorView)
        {
            AttachedView = editorView;
            HardwareConfigurationPresenter.AttachedView = editorView;
        }
        #endregion
    }
}
