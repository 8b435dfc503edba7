/*
 * Editor controller for one network configuration view model, chosen by the constructor overload:
 * Ethernet settings, Modbus, or EtherNet/IP. Apply and cancel follow that view model's modified
 * and valid state. Applying refreshes the hardware errors, and for Modbus only it also asks the
 * hardware tree to refresh its Modbus part through a published event. Copy and paste return null.
 */
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// The Ethernet port: IP settings, Modbus TCP or EtherNet/IP, by the entity given.
    /// </summary>
    public class EthernetController : ModuleEditorController
    {
        public EthernetController(EthernetEntity ethernetEntity)
        {
            ViewModel = new EthernetViewModel(ethernetEntity);
        }

        public EthernetController(ModbusEntity modbusEntity)
        {
            ViewModel = new ModbusViewModel(modbusEntity);
        }

        public EthernetController(EthernetIpEntity ethernetIpEntity)
        {
            ViewModel = new EthernetIpViewModel(ethernetIpEntity);
        }

        public ConfigurationViewModel ViewModel { get; private set; }

        /// <summary>
        /// The port settings belong to the one Ethernet port: nothing to copy them to, so these
        /// commands are not offered.
        /// </summary>
        public ICommand CopyConfigurationCommand
        {
            get { return null; }
        }

        public ICommand PasteConfigurationCommand
        {
            get { return null; }
        }

        public bool ApplyCommandCanExecute()
        {
            // Apply needs both a change and a valid state; cancel needs only a change.
            return ViewModel.IsModified && ViewModel.IsValid;
        }

        public void ApplyCommandExecute()
        {
            ViewModel.Apply();
            HardwareErrorManagementService.Instance.Refresh();
            // The check is on the runtime type, so a view model derived from ModbusViewModel also
            // triggers the tree refresh.
            if (ViewModel is ModbusViewModel)
            {
                NotifyReloadHardwareTree();
            }
        }

        public bool CancelCommandCanExecute()
        {
            return ViewModel.IsModified;
        }

        public void CancelCommandExecute()
        {
            ViewModel.Cancel();
        }

        /// <summary>
        /// Asks the hardware tree to show the new remote servers.
        /// </summary>
        public virtual void NotifyReloadHardwareTree()
        {
            // This only publishes RefreshModbus. The subscribers to HardwareTreeViewCommandEvent
            // do the actual reload.
            PresenterHelper.Publish<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(new HardwareTreeViewCommandEventArgs(RequestedCommand.RefreshModbus));
        }

        public virtual void NotifyReloadView(IoScannerDeviceViewModel SelectedDeviceEntityViewModel)
        {
            // Publishes the given device view model as the current configuration item for
            // subscribers to CurrentConfigurationItemUpdateEvent.
            PresenterHelper.Publish<CurrentConfigurationItemUpdateEvent, CurrentConfigurationItemUpdateEventArgs>(new CurrentConfigurationItemUpdateEventArgs { SelectedDeviceEntityViewModel = SelectedDeviceEntityViewModel });
        }
    }
}
