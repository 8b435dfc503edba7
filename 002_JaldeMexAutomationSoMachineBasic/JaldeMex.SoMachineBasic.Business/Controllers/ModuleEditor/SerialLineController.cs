/*
 * Drives the editor of one serial line. The constructor picks the I/O scanner view model when the
 * effective protocol is Modbus I/O or Modbus master, and a plain line view model otherwise. Apply
 * and Cancel hand off to that view model, and Apply also refreshes the hardware error service.
 * Copy and paste move the physical settings between lines through a field shared by all instances.
 * Two virtual methods publish events that ask the hardware tree and the configuration view to
 * reload.
 */
using System.Windows.Input;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// A serial line of the controller or of a cartridge, edited for a protocol (None keeps the
    /// line's own protocol).
    /// </summary>
    public class SerialLineController : ModuleEditorController
    {
        /// <summary>
        /// Static, so a line copied in one controller can be pasted in another. It holds the view
        /// model itself, not a snapshot, so paste reads that line's values at the moment of
        /// pasting.
        /// </summary>
        private static SerialLineViewModel _copiedLine;
        private ICommand _copyCommand;
        private ICommand _pasteCommand;

        /// <summary>
        /// Opens with no PLC and with Protocol.None, so the line's own protocol decides which view
        /// model is built.
        /// </summary>
        public SerialLineController(DeviceObject source, SerialLineEntity serialLine, int portNumber)
            : this(false, null, source, serialLine, portNumber, Protocol.None)
        {
        }

        public SerialLineController(bool fromTree, PlcEntity plc, DeviceObject source, SerialLineEntity serialLine, int portNumber, Protocol protocol)
        {
            // Plc stays null when the short constructor is used.
            Plc = plc;
            Source = source;
            PortNumber = portNumber;
            // Example: None on a line set to ModbusSerialLineMaster gives the scanner view model;
            // an explicit protocol overrides the line's own.
            var effective = protocol == Protocol.None ? serialLine.Protocol : protocol;
            // The editor opens the I/O scanner's nodes as the Modbus master of the line.
            SerialLineConfiguration = effective == Protocol.ModbusSerialLineIO || effective == Protocol.ModbusSerialLineMaster
                ? new SerialLineProtocolIoScannerViewModel(serialLine)
                : new SerialLineViewModel(serialLine, protocol);
        }

        public PlcEntity Plc { get; private set; }

        public DeviceObject Source { get; private set; }

        /// <summary>
        /// The device that holds the serial line (the same as <see cref="Source"/>).
        /// </summary>
        public DeviceObject Device
        {
            get { return Source; }
        }

        public int PortNumber { get; private set; }

        public SerialLineViewModel SerialLineConfiguration { get; private set; }

        /// <summary>
        /// Copies the physical settings of this line, to paste them on another one.
        /// </summary>
        public ICommand CopyConfigurationCommand
        {
            get { return _copyCommand ?? (_copyCommand = new JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel.RelayCommand(() => _copiedLine = SerialLineConfiguration)); }
        }

        public ICommand PasteConfigurationCommand
        {
            get
            {
                // Copies only baud rate, parity, data bits and stop bits; the protocol and every
                // other setting of this line stay as they are.
                return _pasteCommand ?? (_pasteCommand = new JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel.RelayCommand(
                    () =>
                    {
                        SerialLineConfiguration.BaudRate = _copiedLine.BaudRate;
                        SerialLineConfiguration.Parity = _copiedLine.Parity;
                        SerialLineConfiguration.DataBits = _copiedLine.DataBits;
                        SerialLineConfiguration.StopBits = _copiedLine.StopBits;
                    },
                    () => _copiedLine != null && _copiedLine != SerialLineConfiguration));
            }
        }

        public bool ApplyCommandCanExecute()
        {
            // Apply is enabled only when there are unapplied edits and they pass validation.
            return SerialLineConfiguration.IsModified && SerialLineConfiguration.IsValid;
        }

        public void ApplyCommandExecute()
        {
            SerialLineConfiguration.Apply();
            // Runs after Apply, so the refresh sees the stored settings.
            HardwareErrorManagementService.Instance.Refresh();
        }

        public bool CancelCommandCanExecute()
        {
            // Cancel has nothing to undo when no edit was made.
            return SerialLineConfiguration.IsModified;
        }

        public void CancelCommandExecute()
        {
            SerialLineConfiguration.Cancel();
        }

        /// <summary>
        /// Asks the hardware tree to show the line's new devices.
        /// </summary>
        public virtual void NotifyReloadHardwareTree()
        {
            // Sends the line's entity with the refresh request, so the tree knows which serial
            // line to rebuild.
            PresenterHelper.Publish<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(new HardwareTreeViewCommandEventArgs(RequestedCommand.RefreshSerialLine, SerialLineConfiguration.SerialLineEntity));
        }

        public virtual void NotifyReloadView(IoScannerDeviceViewModel selectedDeviceEntityViewModel)
        {
            // Tells the current configuration view which scanner device is now selected.
            PresenterHelper.Publish<CurrentConfigurationItemUpdateEvent, CurrentConfigurationItemUpdateEventArgs>(new CurrentConfigurationItemUpdateEventArgs { SelectedDeviceEntityViewModel = selectedDeviceEntityViewModel });
        }
    }
}
