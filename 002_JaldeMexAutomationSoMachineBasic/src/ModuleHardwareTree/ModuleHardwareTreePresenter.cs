/*
 * Presents the hardware tree. It turns user commands and rename results from the tree view model
 * into HardwareTreeViewCommandEvent requests, and reacts to that same event by refreshing or
 * selecting nodes in the serial line, Modbus and cartridge parts of the tree. Selection is kept in
 * step both ways through CurrentConfigurationItemChangeEvent: PublishSelectionChange sends the
 * current tree selection with this presenter as sender, and CurrentConfigurationItemChanged
 * applies selections from other senders by walking the tree recursively with UpdateSelection. Both
 * event subscriptions and the view model's PropertyChanged hook are made once, in the constructor.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;

using Microsoft.Practices.Prism.Events;

using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using RelayCommand = JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel.RelayCommand;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleHardwareTree
{
    /// <summary>
    /// The tree view model is reached through the inherited HardwareTreeViewModel member; this
    /// class adds only the four lazily built commands and the event wiring around it.
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1405:ProtectedPropertiesMustBeginWithUpperCaseLetter", Justification = "By design")]
    public class ModuleHardwareTreePresenter : ModuleHardwareTreeController, IHardwareTreePresenter
    {
        #region Fields

        /// <summary>
        /// Backing fields for the command properties; each stays null until its property is first
        /// read.
        /// </summary>
        private ICommand _renameDeviceCommand;
        private ICommand _removeDeviceCommand;
        private ICommand _copyConfigurationCommand;
        private ICommand _pasteConfigurationCommand;
        private bool doRefreshDeviceSettings;

        #endregion Fields

        #region Constructor
        //------------------------------------------------
        /// <summary>
        /// Constructor.
        /// It is used to specify which event is subscribed by the view.
        /// </summary>
        //------------------------------------------------
        public ModuleHardwareTreePresenter()
        {
            // The view model must already exist when this constructor runs; if it is null here,
            // rename results from the tree are never turned into requests.
            if (this.HardwareTreeViewModel != null)
            {
                this.HardwareTreeViewModel.PropertyChanged += OnHardwareTreeViewModelPropertyChanged;
            }

            // Allow the view to known it selection changes.
            PresenterHelper.Suscribe<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(CurrentConfigurationItemChanged, ThreadOption.UIThread);
            // Both handlers run on the UI thread, so they can change view-model state bound to the
            // tree. This presenter both publishes and receives HardwareTreeViewCommandEvent, so
            // its own requests also reach HardwareTreeViewCommandEventCallback.
            PresenterHelper.Suscribe<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(HardwareTreeViewCommandEventCallback, ThreadOption.UIThread);
        }
        #endregion Constructor
        #region Properties

        //------------------------------------------------
        /// <summary>
        /// Defines a command that will rename the selected device
        /// </summary>
        //------------------------------------------------
        public ICommand RenameDeviceCommand
        {
            get
            {
                // Built on first read and then reused, so every binding gets the same command
                // instance; execution and availability are delegated to RenameDeviceExecute and
                // RenameDeviceCanExecute.
                return _renameDeviceCommand ?? (_renameDeviceCommand = new RelayCommand(RenameDeviceExecute, RenameDeviceCanExecute));
            }
        }


        //------------------------------------------------
        /// <summary>
        /// Defines a command that will remove the selected device
        /// </summary>
        //------------------------------------------------
        public ICommand RemoveDeviceCommand
        {
            get
            {
                // Executing does not remove anything here; it only publishes a RemoveDevice
                // request for subscribers to carry out. This presenter's own callback handles only
                // refresh and select requests, so it ignores this one.
                return _removeDeviceCommand ?? (_removeDeviceCommand = new RelayCommand(() => PresenterHelper.Publish<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(new HardwareTreeViewCommandEventArgs(RequestedCommand.RemoveDevice)), RemoveDeviceCanExecute));
            }
        }

        public ICommand CopyConfigurationCommand
        {
            get
            {
                // Like removal, copying is only requested through the event; availability comes
                // from CopyConfigurationCanExecute.
                return _copyConfigurationCommand ?? (_copyConfigurationCommand = new RelayCommand(() => PresenterHelper.Publish<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(new HardwareTreeViewCommandEventArgs(RequestedCommand.CopyConfiguration)), CopyConfigurationCanExecute));
            }
        }

        public ICommand PasteConfigurationCommand
        {
            get
            {
                // Publishes a PasteConfiguration request; whether the command is enabled is
                // decided by PasteConfigurationCanExecute.
                return _pasteConfigurationCommand ?? (_pasteConfigurationCommand = new RelayCommand(() => PresenterHelper.Publish<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(new HardwareTreeViewCommandEventArgs(RequestedCommand.PasteConfiguration)), PasteConfigurationCanExecute));
            }
        }

        //------------------------------------------------
        /// <summary>
        ///  Handles the PropertyChanged event of the HardwareTreeViewModel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        //------------------------------------------------
        private void OnHardwareTreeViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The view model reports the end of an in-place rename through change notifications
            // with these two names; the comparison is exact and case-sensitive, and any other
            // property name is ignored.
            if (e.PropertyName.Equals("IsRenamed"))
            {
                // A confirmed rename becomes a RenameDevice request and an abandoned one a Cancel
                // request, both published for other subscribers to act on.
                PresenterHelper.Publish<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(new HardwareTreeViewCommandEventArgs(RequestedCommand.RenameDevice));
            }
            else if (e.PropertyName.Equals("IsNotRenamed"))
            {
                PresenterHelper.Publish<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(new HardwareTreeViewCommandEventArgs(RequestedCommand.Cancel));
            }
        }

        //------------------------------------------------
        /// <summary>
        /// Currents the configuration item changed.
        /// For all the item in the hardwaretreeviewmodel, we check if item selected must be highlighted.
        /// </summary>
        /// <param name="obj">CurrentConfigurationItemChangeEventArgs</param>
        //------------------------------------------------
        private void CurrentConfigurationItemChanged(CurrentConfigurationItemChangeEventArgs obj)
        {
            if (obj != null)
            {
                // Skips notifications this presenter published itself through
                // PublishSelectionChange, since the tree already shows that selection.
                if (obj.Sender != this)
                {
                    // Each top-level item is visited; UpdateSelection descends into children
                    // itself. For example, an event of type SerialLine with port 2 selects the
                    // SerialLine node whose PortNumber is 2 and clears IsSelected on the other
                    // nodes passed on the way.
                    foreach (HardwareTreeItemViewModel node in HardwareTreeViewModel.Items)
                    {
                        UpdateSelection(node, obj.Device, obj.Type, obj.SerialLinePortNumber, obj.SelectedDevice);
                    }
                }
            }
        }

        private void HardwareTreeViewCommandEventCallback(HardwareTreeViewCommandEventArgs e)
        {
            // Refresh requests are tested with separate if statements before the select chain;
            // each request carries one RequestedCommand value, so at most one branch acts.
            if (e.RequestedCommand == RequestedCommand.RefreshSerialLine)
            {
                HardwareTreeViewModel.ReloadSerialLineTreeView(true);
            }

            if (e.RequestedCommand == RequestedCommand.RefreshModbus)
            {
                HardwareTreeViewModel.UpdateEthernetModbusNode(true);
            }

            if (e.RequestedCommand == RequestedCommand.SelectElement)
            {
                // SelectedEntity is compared with == against each configuration section of the
                // current project in turn, and the first match picks which part of the tree
                // receives the element; the Ethernet and cartridge sections are checked for null
                // before their members are read. An entity matching no section changes nothing.
                if (e.SelectedEntity == CurrentProject.HardwareConfiguration.Plc.SerialLineConfiguration)
                {
                    HardwareTreeViewModel.SelectElementSerialLine(e.SelectedElement);
                }
                else if (e.SelectedEntity == CurrentProject.HardwareConfiguration.Plc.Cpu.AdditionalSerialLineConfiguration)
                {
                    HardwareTreeViewModel.SelectElementAdditionalSerialLine(e.SelectedElement);
                }
                else if (CurrentProject.HardwareConfiguration.Plc.Cpu.EthernetConfiguration != null && e.SelectedEntity == CurrentProject.HardwareConfiguration.Plc.Cpu.EthernetConfiguration.ModbusTcpSlave)
                {
                    HardwareTreeViewModel.SelectElementModbus(e.SelectedElement);
                }
                else if (CurrentProject.HardwareConfiguration.Plc.Cartridge1 != null
                    && e.SelectedEntity == CurrentProject.HardwareConfiguration.Plc.Cartridge1.AdditionalSerialLineConfiguration)
                {
                    HardwareTreeViewModel.SelectElementCartdrige1(e.SelectedElement);
                }
                else if (CurrentProject.HardwareConfiguration.Plc.Cartridge2 != null
                    && e.SelectedEntity == CurrentProject.HardwareConfiguration.Plc.Cartridge2.AdditionalSerialLineConfiguration)
                {
                    HardwareTreeViewModel.SelectElementCartdrige2(e.SelectedElement);
                }
            }
            else if (e.RequestedCommand == RequestedCommand.SelectRoot)
            {
                // Same matching as for SelectElement, but only the root node of the matched
                // section is selected and no element is passed.
                if (e.SelectedEntity == CurrentProject.HardwareConfiguration.Plc.SerialLineConfiguration)
                {
                    HardwareTreeViewModel.SelectRootSerialLine();
                }
                else if (e.SelectedEntity == CurrentProject.HardwareConfiguration.Plc.Cpu.AdditionalSerialLineConfiguration)
                {
                    HardwareTreeViewModel.SelectAdditionalSerialLine();
                }
                else if (CurrentProject.HardwareConfiguration.Plc.Cpu.EthernetConfiguration != null && e.SelectedEntity == CurrentProject.HardwareConfiguration.Plc.Cpu.EthernetConfiguration.ModbusTcpSlave)
                {
                    HardwareTreeViewModel.SelectModbus();
                }
                else if (CurrentProject.HardwareConfiguration.Plc.Cartridge1 != null
                    && e.SelectedEntity == CurrentProject.HardwareConfiguration.Plc.Cartridge1.AdditionalSerialLineConfiguration)
                {
                    HardwareTreeViewModel.SelectCartdrige1();
                }
                else if (CurrentProject.HardwareConfiguration.Plc.Cartridge2 != null
                    && e.SelectedEntity == CurrentProject.HardwareConfiguration.Plc.Cartridge2.AdditionalSerialLineConfiguration)
                {
                    HardwareTreeViewModel.SelectCartdrige2();
                }
            }
        }

        /// <summary>
        /// Update selection of items in Hardware tree
        /// </summary>
        /// <param name="node">HardwareTreeItemViewModel node</param>
        /// <param name="device">DeviceObject device</param>
        /// <param name="type">ModuleHardwareTreeItemType type</param>
        /// <param name="selectedIoScannerDeviceEntity">SelectedIOScannerDevice for Modbus & CanOpen Case</param>
        /// <param name="serialLinePortNumber">SerialLine port Number for serial line Case</param>
        //------------------------------------------------
        private static void UpdateSelection(HardwareTreeItemViewModel node, DeviceObject device, ModuleHardwareTreeItemType type, int serialLinePortNumber, SerialLineIoScannerDeviceEntity selectedIoScannerDeviceEntity)
        {
            // A node of another type is cleared and its children searched; a node of the sought
            // type is matched in a way that depends on the type.
            if (node.Type == type)
            {
                switch (type)
                {
                    case ModuleHardwareTreeItemType.Device:
                    case ModuleHardwareTreeItemType.CANDevice:
                    case ModuleHardwareTreeItemType.CartridgeDevice:
                    case ModuleHardwareTreeItemType.EIODevice:
                    case ModuleHardwareTreeItemType.ModbusSlave:
                    case ModuleHardwareTreeItemType.AdditionalSerialLineDevice:
                    case ModuleHardwareTreeItemType.Cartridge1_SerialLineDevice:
                    case ModuleHardwareTreeItemType.Cartridge2_SerialLineDevice:
                    case ModuleHardwareTreeItemType.DigitalInput:
                    case ModuleHardwareTreeItemType.DigitalOutput:
                    case ModuleHardwareTreeItemType.AnalogInput:
                    case ModuleHardwareTreeItemType.AnalogOutput:
                        // Device-like nodes match on the DeviceObject of their device view model,
                        // compared with Equals; a match selects the node and returns without
                        // visiting its children, so their IsSelected values stay as they were.
                        if (node.HardwareDeviceViewModel.DeviceObject.Equals(device))
                        {
                            node.IsSelected = true;
                            return;
                        }
                        else
                        {
                            node.IsSelected = false;
                        }

                        break;
                    case ModuleHardwareTreeItemType.ModbusDevice:
                    case ModuleHardwareTreeItemType.CANDeviceSlave:
                    case ModuleHardwareTreeItemType.SerialLineDeviceSlave:
                    case ModuleHardwareTreeItemType.AdditionalSerialLineDeviceSlave:
                    case ModuleHardwareTreeItemType.ModbusDeviceSlave:
                    case ModuleHardwareTreeItemType.Cartridge1_SerialLineDeviceSlave:
                    case ModuleHardwareTreeItemType.Cartridge2_SerialLineDeviceSlave:
                        // Slave nodes match on DeviceId; when the event carries no scanner device,
                        // the first slave node of the sought type reached is selected.
                        if (selectedIoScannerDeviceEntity == null || (node.SelectedModbusIOScannerDevice != null && node.SelectedModbusIOScannerDevice.DeviceId == selectedIoScannerDeviceEntity.DeviceId))
                        {
                            node.IsSelected = true;
                            return;
                        }
                        else
                        {
                            node.IsSelected = false;
                        }

                        break;
                    case ModuleHardwareTreeItemType.SerialLine:
                        // Serial line nodes match on port number: port 1 against a requested port
                        // 2 clears the node and goes on to its children.
                        if (node.PortNumber == serialLinePortNumber)
                        {
                            node.IsSelected = true;
                            return;
                        }
                        else
                        {
                            node.IsSelected = false;
                        }

                        break;
                    default:
                        // Any other type, such as a section root, needs only the type to match.
                        node.IsSelected = true;
                        return;
                }
            }
            else
            {
                node.IsSelected = false;
            }

            // Reached only when this node was not selected; children are searched depth first, in
            // order.
            foreach (HardwareTreeItemViewModel child in node.Children)
            {
                UpdateSelection(child, device, type, serialLinePortNumber, selectedIoScannerDeviceEntity);

                //// If we found the child we are looking for, we don't have to iterate on other children !
                if (child.Type == type && child.PortNumber == serialLinePortNumber && child.IsSelected)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Publish selection change
        /// </summary>
        //------------------------------------------------
        public void PublishSelectionChange()
        {
            CurrentConfigurationItemChangeEventArgs publishResult = new CurrentConfigurationItemChangeEventArgs();

            // Nothing is published with no selected item or while the tree view model reports
            // Updating, so selection changes made during an update are not sent out.
            if (HardwareTreeViewModel.SelectedItem != null && !HardwareTreeViewModel.Updating)
            {
                publishResult.Device = HardwareTreeViewModel.SelectedItem.HardwareDeviceViewModel.DeviceObject;
                // Port number and scanner device are copied for every type; UpdateSelection in a
                // receiving presenter uses them only for serial line and slave types.
                publishResult.SerialLinePortNumber = HardwareTreeViewModel.SelectedItem.PortNumber;
                publishResult.Type = HardwareTreeViewModel.SelectedItem.Type;
                // Setting Sender to this lets CurrentConfigurationItemChanged in this same
                // presenter recognise and skip the echo.
                publishResult.Sender = this;
                publishResult.SelectedDevice = HardwareTreeViewModel.SelectedItem.SelectedModbusIOScannerDevice;
                publishResult.DoRefreshModuleEditor = true;

                PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(publishResult);
            }
        }
        #endregion Properties
    }
}
