namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels
{
    using System;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using CustomerSoftware.Pace.ShellToolkit.ViewModel;
    using RelayCommand = JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel.RelayCommand;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree;

    /// <summary>
    /// SerialLinePresenter
    /// </summary>
    public class SerialLinePresenter : SerialLineController, IPresenterConfiguration
    {
        /// <summary>
        /// The _apply all command
        /// </summary>
        private ICommand _applyAllCommand;

        /// <summary>
        /// The _cancel all command
        /// </summary>
        private ICommand _cancelAllCommand;

        /// <summary>
        /// The copy configuration command
        /// </summary>
        private ICommand _copyConfigurationCommand;

        /// <summary>
        /// The paste configuration command
        /// </summary>
        private ICommand _pasteConfigurationCommand;

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialLinePresenter" /> class.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="serialLine">The serial line.</param>
        /// <param name="portNumber">The port number.</param>
        /// <param name="selectedDevice">The selected device.</param>
        public SerialLinePresenter(DeviceObject source, SerialLineEntity serialLine, int portNumber, SerialLineIoScannerDeviceEntity selectedDevice)
            : base(source, serialLine, portNumber)
        {
            // Only the IO scanner protocol has devices to select, so other protocols skip both the
            // selection and the subscription.
            if (this.SerialLineConfiguration is SerialLineProtocolIoScannerViewModel)
            {
                // Runs before the handler is attached, so this first selection does not publish a
                // SetSelectedDevice event. SelectDevice itself may still publish
                // SetSelectedProtocol when no device matches.
                this.SelectDevice(selectedDevice);
                // Subscribed only for IO scanner configurations; Dispose removes it, and removing
                // a handler that was never added has no effect.
                this.SerialLineConfiguration.PropertyChanged += this.SerialLineConfigurationPropertyChanged;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialLinePresenter" /> class.
        /// </summary>
        /// <param name="plc">The plc.</param>
        /// <param name="source">The source.</param>
        /// <param name="serialLine">The serial line.</param>
        /// <param name="portNumber">The port number.</param>
        /// <param name="selectedDevice">The selected device.</param>
        /// <param name="protocol">The protocol.</param>
        public SerialLinePresenter(PlcEntity plc, DeviceObject source, SerialLineEntity serialLine, int portNumber, SerialLineIoScannerDeviceEntity selectedDevice, Protocol protocol)
            : base(true, plc, source, serialLine, portNumber, protocol)
        {
            // Same as the other constructor: selection and subscription apply only to the IO
            // scanner protocol.
            if (this.SerialLineConfiguration is SerialLineProtocolIoScannerViewModel)
            {
                // Selecting first means the initial choice is not echoed back to the hardware tree
                // as a device change.
                this.SelectDevice(selectedDevice);
                this.SerialLineConfiguration.PropertyChanged += this.SerialLineConfigurationPropertyChanged;
            }
        }

        /// <summary>
        /// Handles the PropertyChanged event of the SerialLineConfiguration control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void SerialLineConfigurationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to SelectedDevice changes that come from an IO scanner configuration.
            if (e.PropertyName.Equals("SelectedDevice") && sender is SerialLineProtocolIoScannerViewModel)
            {
                IoScannerDeviceViewModel selectedDevice = ((SerialLineProtocolIoScannerViewModel)this.SerialLineConfiguration).SelectedDevice;
                // With no device selected, the tree is pointed back at the protocol node for this
                // serial line.
                if (selectedDevice == null)
                {
                    PresenterHelper.Publish<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(new HardwareTreeViewCommandEventArgs(RequestedCommand.SetSelectedProtocol, this.SerialLineConfiguration.SerialLineEntity, null));
                }
                else
                {
                    // Keeps the tree's selection on the same device entity the editor now shows.
                    PresenterHelper.Publish<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(new HardwareTreeViewCommandEventArgs(RequestedCommand.SetSelectedDevice, this.SerialLineConfiguration.SerialLineEntity, selectedDevice.SerialLineIoScannerDeviceEntity));
                }
            }
        }

        /// <summary>
        /// Gets the apply all command.
        /// </summary>
        /// <value>
        /// The apply all command.
        /// </value>
        public ICommand ApplyAllCommand
        {
            get
            {
                return this._applyAllCommand ??
                       (this._applyAllCommand = new RelayCommand(
                           () =>
                           {
                               // The configuration is applied first, so the tree reloads only
                               // after the changes are stored.
                               this.ApplyCommandExecute();
                               // This publication asks the hardware tree to reload after apply,
                               // the same request NotifyReloadHardwareTree sends.
                               PresenterHelper.Publish<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(new HardwareTreeViewCommandEventArgs(RequestedCommand.Apply));
                           },
                       this.ApplyCommandCanExecute));
            }
        }

        /// <summary>
        /// Gets the cancel all command.
        /// </summary>
        /// <value>
        /// The cancel all command.
        /// </value>
        public ICommand CancelAllCommand
        {
            get
            {
                // Uses the base controller's single cancel; unlike the other presenters, a serial
                // line has no per-selection commands.
                return this._cancelAllCommand ??
                       (this._cancelAllCommand = new RelayCommand(this.CancelCommandExecute, this.CancelCommandCanExecute));
            }
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public override void Dispose()
        {
            // Both event links are released before the base class disposes, so no handler can run
            // against a disposed presenter.
            this.SerialLineConfiguration.UnsubscribeEvent();
            this.SerialLineConfiguration.PropertyChanged -= this.SerialLineConfigurationPropertyChanged;
            base.Dispose();
        }

        /// <summary>
        /// Gets the address.
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        public string GetSelectedAddress
        {
            get
            {
                // Serial lines have no per-item address, so this is always null.
                return null;
            }
        }

        #region Bindings events

        /// <summary>
        /// Occurs when a validation error is reported.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Event data for the event.</param>
        public void ValidationError(object sender, ValidationErrorEventArgs e)
        {
        }

        /// <summary>
        /// Called after the source value is transferred to the binding target.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">Event data for the event.</param>
        public void BindingTargetUpdated(object sender, DataTransferEventArgs e)
        {
        }

        /// <summary>
        /// Called after the target value is transferred to the binding source.
        /// This event is raised after the <see cref="E:System.Windows.Data.Binding.UpdateSourceTrigger"/>  value is resolved.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">Event data for the event.</param>
        public void BindingSourceUpdated(object sender, DataTransferEventArgs e)
        {
        }

        /// <summary>
        /// Select the device asked by external "component"
        /// </summary>
        /// <param name="selectedDevice">The selected device.</param>
        public void SelectDevice(SerialLineIoScannerDeviceEntity selectedDevice)
        {
            // Only an IO scanner configuration has a device list; for any other protocol this does
            // nothing.
            if (this.SerialLineConfiguration is SerialLineProtocolIoScannerViewModel)
            {
                if (selectedDevice != null)
                {
                    // Devices are matched by name, and the first match wins if names are
                    // duplicated.
                    foreach (IoScannerDeviceViewModel dev in ((SerialLineProtocolIoScannerViewModel)this.SerialLineConfiguration).Devices)
                    {
                        if (dev.DeviceName == selectedDevice.Name)
                        {
                            ((SerialLineProtocolIoScannerViewModel)this.SerialLineConfiguration).SelectedDevice = dev;
                            // Setting SelectedDevice may raise PropertyChanged and so publish to
                            // the tree, if the handler is already attached.
                            break;
                        }
                    }

                    // If no device matched and nothing was selected before, the tree falls back to
                    // the protocol node. A previous selection stays in place when there is no
                    // match.
                    if (((SerialLineProtocolIoScannerViewModel)this.SerialLineConfiguration).SelectedDevice == null)
                    {
                        PresenterHelper.Publish<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(new HardwareTreeViewCommandEventArgs(RequestedCommand.SetSelectedProtocol, this.SerialLineConfiguration.SerialLineEntity, null));
                    }
                }
                else
                {
                    // A null request always moves the tree to the protocol node and leaves the
                    // current device selection unchanged.
                    PresenterHelper.Publish<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(new HardwareTreeViewCommandEventArgs(RequestedCommand.SetSelectedProtocol, this.SerialLineConfiguration.SerialLineEntity, null));
                }
            }
        }

        /// <summary>
        /// Notifies the reload hardware tree.
        /// </summary>
        public override void NotifyReloadHardwareTree()
        {
            // Sends the same reload request that ApplyAllCommand sends after applying.
            PresenterHelper.Publish<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(new HardwareTreeViewCommandEventArgs(RequestedCommand.Apply));
        }

        /// <summary>
        /// Notifies the reload view.
        /// </summary>
        /// <param name="selectedDeviceEntityViewModel">The selected device entity view model</param>
        public override void NotifyReloadView(IoScannerDeviceViewModel selectedDeviceEntityViewModel)
        {
            // Tells the configuration view to refresh around the given device view model; that
            // argument may be null.
            PresenterHelper.Publish<CurrentConfigurationItemUpdateEvent, CurrentConfigurationItemUpdateEventArgs>(new CurrentConfigurationItemUpdateEventArgs { SelectedDeviceEntityViewModel = selectedDeviceEntityViewModel });
        }
        #endregion 
    }
}
