/*
 * Adapts the Ethernet controller for the module editor and links its Modbus remote-server
 * selection to the hardware tree through published events. The constructors pass an Ethernet,
 * Modbus or EthernetIpEntity to the base controller. The Ethernet and EthernetIpEntity
 * constructors then match the connected serial-line device against the Modbus view model's remote
 * servers. From then on, a PropertyChanged handler turns each change of the selected remote server
 * into a select or deselect request. Applying changes also triggers a Compile request. Dispose
 * removes the handler and the view model's own subscriptions before the base cleans up.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using RelayCommand = JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel.RelayCommand;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels
{
    public class EthernetPresenter : EthernetController, IPresenterConfiguration, IDisposable
    {
        private ICommand _applyAllCommand;
        private ICommand _cancelAllCommand;
        private ICommand _copyConfigurationCommand;
        private ICommand _pasteConfigurationCommand;

        /// <summary>
        /// The base constructor runs first, so SelectConnectedDevice inspects the view model it
        /// leaves behind. A null device leads to a deselect request when that view model is a
        /// Modbus one.
        /// </summary>
        public EthernetPresenter(EthernetEntity ethernetEntity, SerialLineIoScannerDeviceEntity connectedDevice)
            : base(ethernetEntity)
        {
            SelectConnectedDevice(connectedDevice);
        }

        /// <summary>
        /// Asks the hardware tree to compile, which is the same request sent after Apply.
        /// </summary>
        public override void NotifyReloadHardwareTree()
        {
            PresenterHelper.Publish<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(
                new HardwareTreeViewCommandEventArgs(RequestedCommand.Compile));
        }

        /// <summary>
        /// Publishes the selected device view model so that listeners to the configuration-item
        /// update event can refresh the current view.
        /// </summary>
        public override void NotifyReloadView(IoScannerDeviceViewModel SelectedDeviceEntityViewModel)
        {
            PresenterHelper.Publish<CurrentConfigurationItemUpdateEvent, CurrentConfigurationItemUpdateEventArgs>(new CurrentConfigurationItemUpdateEventArgs { SelectedDeviceEntityViewModel = SelectedDeviceEntityViewModel });
        }

        public EthernetPresenter(ModbusEntity modbusEntity, SerialLineIoScannerDeviceEntity connectedDevice)
            : base(modbusEntity)
        {
        }

        /// <summary>
        /// Same selection step as the Ethernet constructor.
        /// </summary>
        public EthernetPresenter(EthernetIpEntity ethernetIpEntity, SerialLineIoScannerDeviceEntity connectedDevice)
            : base(ethernetIpEntity)
        {
            SelectConnectedDevice(connectedDevice);
        }

        public ICommand ApplyAllCommand
        {
            get
            {
                // Created once. Apply runs first, and the Compile request is published only after
                // it returns, so the tree works from the applied values. If ApplyCommandExecute
                // throws, nothing is published.
                return _applyAllCommand ?? (_applyAllCommand = new RelayCommand(
                                                                   () =>
                                                                       {
                                                                           ApplyCommandExecute();
                                                                           PresenterHelper.Publish<
                                                                               HardwareTreeViewCommandEvent,
                                                                                   HardwareTreeViewCommandEventArgs
                                                                               >(
                                                                                   new HardwareTreeViewCommandEventArgs
                                                                                       (RequestedCommand.Compile));
                                                                       }, ApplyCommandCanExecute));
            }
        }

        public ICommand CancelAllCommand
        {
            // Cancel publishes nothing, unlike apply.
            get { return _cancelAllCommand ?? (_cancelAllCommand = new RelayCommand(CancelCommandExecute, CancelCommandCanExecute)); }
        }

        /// <summary>
        /// Called to retrieve the plcobject HardwareId.
        /// </summary>
        public string GetSelectedAddress
        {
            get
            {
                // No address is reported for this presenter, whatever is selected.
                return null;
            }
        }

        public void SelectConnectedDevice(SerialLineIoScannerDeviceEntity connectedDevice)
        {
            // Only Modbus view models have remote servers to select. For any other view model the
            // method does nothing and attaches no handler.
            if (ViewModel is ModbusViewModel)
            {
                var vm = (ModbusViewModel)ViewModel;

                if (connectedDevice != null)
                {
                    // Matches by name using an exact, case-sensitive string comparison. The first
                    // match wins and the loop stops.
                    foreach (var remoteServerViewModel in vm.RemoteServers)
                    {
                        if (remoteServerViewModel.DeviceName == connectedDevice.Name)
                        {
                            vm.SelectedRemoteServer = remoteServerViewModel;
                            break;
                        }
                    }

                    // This check is also false when a server was already selected before the call,
                    // so only a view model left with no selection triggers a deselect.
                    if (vm.SelectedRemoteServer == null)
                    {
                        PresenterHelper.Publish<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(
                            new HardwareTreeViewCommandEventArgs(RequestedCommand.DeselectRemoteServer, ((ModbusViewModel)ViewModel).Source));
                    }
                }
                else
                {
                     PresenterHelper.Publish<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(
                         new HardwareTreeViewCommandEventArgs(RequestedCommand.DeselectRemoteServer, ((ModbusViewModel)ViewModel).Source));
                }

                // Subscribed after the selection above, so that selection does not reach
                // ViewModelModbusPropertyChanged. Dispose removes this subscription.
                vm.PropertyChanged += ViewModelModbusPropertyChanged;
            }
        }

        private void ViewModelModbusPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to SelectedRemoteServer matter. The name is compared as a literal
            // string, so renaming the property requires renaming it here too.
            if (e.PropertyName.Equals("SelectedRemoteServer"))
            {
                if (sender is ModbusViewModel)
                {
                    // The selection is read from this presenter's view model, while the source
                    // entity sent with the event comes from the sender.
                    var remoteServerViewModel = ((ModbusViewModel)ViewModel).SelectedRemoteServer;
                    if (remoteServerViewModel == null)
                    {
                        // A cleared selection publishes a deselect. A new selection publishes a
                        // select carrying the chosen server's serial-line device entity.
                        PresenterHelper.Publish<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(
                            new HardwareTreeViewCommandEventArgs(RequestedCommand.DeselectRemoteServer, ((ModbusViewModel)sender).Source));
                    }
                    else
                    {
                        PresenterHelper.Publish<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(
                            new HardwareTreeViewCommandEventArgs(RequestedCommand.SelectRemoteServer, ((ModbusViewModel)sender).Source, remoteServerViewModel.SerialLineIoScannerDeviceEntity));
                    }
                }
            }
        }

        public override void Dispose()
        {
            // Removes the Modbus hooks before base.Dispose, so no later remote-server change
            // reaches this presenter.
            if (ViewModel is ModbusViewModel)
            {
                var vm = (ModbusViewModel) ViewModel;
                vm.UnsubscribeEvent();
                vm.PropertyChanged -= ViewModelModbusPropertyChanged;
            }

            base.Dispose();
        }

        /// <summary>
        /// Called when validation fails for a binding element.
        /// </summary>
        public void ValidationError(object sender, ValidationErrorEventArgs e)
        {
            
        }

        /// <summary>
        /// Called when a value in a Target binding element of a view have been changed.
        /// </summary>
        public void BindingTargetUpdated(object sender, DataTransferEventArgs e)
        {
        }

        /// <summary>
        /// Called when a value in a Source binding element of a view have been changed.
        /// </summary>
        public void BindingSourceUpdated(object sender, DataTransferEventArgs e)
        {
        }
    }
}
