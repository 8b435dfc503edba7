/*
 * Keeps a hardware tree view model built from the current project's PLC and rebuilds it when a
 * project is loaded or the hardware error management service reports a configuration change. The
 * subscription to that service is taken in the constructor and released in Dispose. The controller
 * also answers the can-execute checks for tree commands from the selected item's type, and runs
 * the inline rename of a device.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree
{
    /// <summary>
    /// The hardware tree of the open project, rebuilt when the configuration changes; renaming of
    /// devices.
    /// </summary>
    public class ModuleHardwareTreeController : BaseController<ICommonView>
    {
        public ModuleHardwareTreeController()
        {
            HardwareTreeViewModel = new HardwareTreeViewModel();
            // The tree is built right away, so CurrentProject and its HardwareConfiguration must
            // already be set when the controller is created.
            HardwareTreeViewModel.Build(CurrentProject.HardwareConfiguration.Plc);
            // The service is a shared instance that keeps a reference to this handler until
            // Dispose removes it.
            HardwareErrorManagementService.Instance.ConfigurationChanged += OnConfigurationChanged;
        }

        public HardwareTreeViewModel HardwareTreeViewModel { get; private set; }

        private DeviceObject SelectedDevice
        {
            get
            {
                var item = HardwareTreeViewModel.SelectedItem;
                // Only Power, Plc, Cartridge1 and Cartridge2 nodes give a device. Any other node,
                // or no selection at all, gives null, which disables renaming and removal.
                return item == null || (item.Type != ModuleHardwareTreeItemType.Power && item.Type != ModuleHardwareTreeItemType.Plc
                    && item.Type != ModuleHardwareTreeItemType.Cartridge1 && item.Type != ModuleHardwareTreeItemType.Cartridge2) ? null : item.HardwareDeviceViewModel.DeviceObject;
            }
        }

        public bool RenameDeviceCanExecute()
        {
            return SelectedDevice != null;
        }

        public void RenameDeviceExecute()
        {
            // SelectedItem is used without a null check, so this relies on RenameDeviceCanExecute
            // having confirmed a selection.
            HardwareTreeViewModel.SelectedItem.IsInEditMode = true;
            HardwareTreeViewModel.RaiseRenamed(true);
        }

        /// <summary>
        /// Ends the renaming of the selected device: an empty name leaves the name as it was.
        /// </summary>
        public void EndRename(string newName)
        {
            var item = HardwareTreeViewModel.SelectedItem;
            // Edit mode is ended before the name is checked, so a blank name still closes the
            // editor.
            item.IsInEditMode = false;
            HardwareTreeViewModel.RaiseRenamed(false);
            if (string.IsNullOrWhiteSpace(newName))
            {
                return;
            }
            // The name is trimmed, so "  Plc1 " becomes "Plc1", and the result is written both to
            // the tree item and to the device object.
            item.Name = newName.Trim();
            item.HardwareDeviceViewModel.DeviceObject.Name = item.Name;
        }

        /// <summary>
        /// Expansion modules and cartridges can be removed; the controller cannot.
        /// </summary>
        public bool RemoveDeviceCanExecute()
        {
            var device = SelectedDevice;
            // SelectedDevice is non-null only for the four node types, and a null device fails
            // both type tests.
            return device is ModuleExtensionObject || device is CartridgeObject;
        }

        public bool CopyConfigurationCanExecute()
        {
            return IsIoNode();
        }

        public bool PasteConfigurationCanExecute()
        {
            return IsIoNode();
        }

        /// <summary>
        /// The nodes whose pages copy and paste their settings: analog channels and serial lines.
        /// </summary>
        private bool IsIoNode()
        {
            var item = HardwareTreeViewModel.SelectedItem;
            return item != null && (item.Type == ModuleHardwareTreeItemType.AnalogInput || item.Type == ModuleHardwareTreeItemType.AnalogOutput
                || item.Type == ModuleHardwareTreeItemType.SerialLine);
        }

        protected override void OnCurrentProjectLoaded(object sender, ProjectLoadedEventArgs args)
        {
            base.OnCurrentProjectLoaded(sender, args);
            // The tree is rebuilt after the base handling of the project load.
            HardwareTreeViewModel.Build(CurrentProject.HardwareConfiguration.Plc);
        }

        private void OnConfigurationChanged(object sender, EventArgs e)
        {
            HardwareTreeViewModel.Build(CurrentProject.HardwareConfiguration.Plc);
        }

        public override void Dispose()
        {
            HardwareErrorManagementService.Instance.ConfigurationChanged -= OnConfigurationChanged;
            base.Dispose();
        }
    }
}
