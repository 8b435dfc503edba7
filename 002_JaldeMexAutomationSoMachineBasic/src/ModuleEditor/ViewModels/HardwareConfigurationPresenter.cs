/*
 * Keeps the hardware configuration editor's selection in step with the hardware tree and other
 * editors by publishing and subscribing to events. The view binds to commands that are created
 * lazily around execute and can-execute methods. A deletion from the keyboard or the tree runs the
 * remove step and then announces the new selection. SelectedIndex is the shared state:
 * non-negative values point into the module list, 100 and 200 to cartridge slots 1 and 2, and -1
 * and -2 to the entries published as Plc and InternalLogicController. PublishSelectionChange turns
 * that index into a CurrentConfigurationItemChangeEvent, and CurrentConfigurationItemChange turns
 * such events from other senders back into an index and a configuration view.
 */
#region Using Directives

using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using RelayCommand = JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel.RelayCommand;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels
{
   /// <summary>
   /// Adds view commands and event wiring to HardwareConfigurationController. SelectedIndex,
   /// Extensions, ModuleDeviceViewModels, PlcEntity and the command execute methods are not
   /// declared here, so they are inherited.
   /// </summary>
   public class HardwareConfigurationPresenter : HardwareConfigurationController
   {
      #region Fields

      /// <summary>
      /// Each command field is filled the first time its property is read and is reused afterwards,
      /// so every binding gets the same command instance.
      /// </summary>
      private ICommand _zoomCommand;
      private ICommand _zoomOutCommand;
      private ICommand _removeDeviceCommand;
      private ICommand _moveLeftCommand;
      private ICommand _moveRightCommand;
      private ICommand _addExtensionCommand;
      private ICommand _moveExtensionCommand;
      private ICommand _replaceExtensionCommand;
      private ICommand _replaceCpuCommand;
      private ICommand _placeCartridgeCommand;
      /// <summary>
      /// Set while a tree item is being renamed, so that the Delete key edits the name instead of
      /// removing the device. Being private, it is cleared only by the constructor and the
      /// rename-cancel event.
      /// </summary>
      private bool _inRenamingMode;

      #endregion

      #region ViewModel helper

      public ICommand ZoomInCommand
      {
         // The null-coalescing assignment builds the RelayCommand once, pairing it with the
         // methods spelled ZoomInCommandExcecute and ZoomInCommandCanExcecute.
         get {return _zoomCommand ?? (_zoomCommand = new RelayCommand(ZoomInCommandExcecute, ZoomInCommandCanExcecute));}
      }

      public ICommand ZoomOutCommand
      {
         get {return _zoomOutCommand ?? (_zoomOutCommand = new RelayCommand(ZoomOutCommandExcecute, ZoomOutCommandCanExcecute));}
      }

      public ICommand MoveLeftCommand
      {
         get {return _moveLeftCommand ?? (_moveLeftCommand = new RelayCommand(MoveLeftCommandExecute, MoveLeftCommandCanExecute));}
      }

      public ICommand MoveRightCommand
      {
         get {return _moveRightCommand ?? (_moveRightCommand = new RelayCommand(MoveRightCommandExecute, MoveRightCommandCanExecute));}
      }

      public ICommand RemoveDeviceCommand
      {
         // Unlike the other commands, removal runs the notifying wrapper, so every removal through
         // the view also publishes the selection left behind.
         get {return _removeDeviceCommand ?? (_removeDeviceCommand = new RelayCommand(RemoveDeviceCommandExecuteWithNotify, RemoveDeviceCommandCanExecute));}
      }

      public ICommand AddExtensionCommand
      {
         get {return _addExtensionCommand ?? (_addExtensionCommand = new RelayCommand(AddExtensionCommandExecute, AddExtensionCommandCanExecute));}
      }

      public ICommand MoveExtensionCommand
      {
         get {return _moveExtensionCommand ?? (_moveExtensionCommand = new RelayCommand(MoveExtensionCommandExecute, MoveExtensionCommandCanExecute));}
      }

      public ICommand ReplaceExtensionCommand
      {
         get {return _replaceExtensionCommand ?? (_replaceExtensionCommand = new RelayCommand(ReplaceExtensionCommandExecute, ReplaceExtensionCommandCanExecute));}
      }

      public ICommand ReplaceCpuCommand
      {
         get {return _replaceCpuCommand ?? (_replaceCpuCommand = new RelayCommand(ReplaceCpuCommandExecute, ReplaceCpuCommandCanExecute));}
      }

      public ICommand PlaceCartridgeCommand
      {
         get {return _placeCartridgeCommand ?? (_placeCartridgeCommand = new RelayCommand(PlaceCartridgeCommandExecute, PlaceCartridgeCommandCanExecute));}
      }

      #endregion

      #region Constructor

      public HardwareConfigurationPresenter()
      {
         _inRenamingMode = false;
         // The three subscriptions are dispatched on the UI thread, where the handlers set bound
         // properties such as SelectedIndex and CurrentConfigurationType.
         PresenterHelper.Suscribe<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(HardwareTreeViewCommandHandler, ThreadOption.UIThread);
         PresenterHelper.Suscribe<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(CurrentConfigurationItemChange, ThreadOption.UIThread);
         PresenterHelper.Suscribe<CurrentConfigurationItemUpdateEvent, CurrentConfigurationItemUpdateEventArgs>(CurrentConfigurationItemUpdate, ThreadOption.UIThread);
         HardwareErrorManagementService.PlcViewModel.PropertyChanged += OnPlcViewModelPropertyChanged;
         // The handler is attached to the collection instance that exists at construction. A
         // collection later assigned to ModuleDeviceViewModels would not raise events into it.
         HardwareErrorManagementService.PlcViewModel.ModuleDeviceViewModels.CollectionChanged += OnModuleDeviceViewModelsCollectionChanged;
      }

      #endregion

      #region Event helper

      /// <summary>
      /// Builds the selection event from SelectedIndex and publishes it with Sender set to this,
      /// which lets CurrentConfigurationItemChange ignore its own echo. If the index matches no
      /// branch, the event is still published, with default values and no sender.
      /// </summary>
      public void PublishSelectionChange()
      {
         var hardwareEditorChangedEventArgs = new CurrentConfigurationItemChangeEventArgs();
         // The module-list range is tested first, so 100 and 200 reach the cartridge branches only
         // while the list has fewer entries than that value. For example, with 3 modules, index
         // 100 fails 100 < 3 and falls to the Cartridge1 branch.
         if (SelectedIndex >= 0 && SelectedIndex < ModuleDeviceViewModels.Count)
         {
            var hardwareEditorDeviceViewModel = ModuleDeviceViewModels[SelectedIndex];

            if (hardwareEditorDeviceViewModel.DeviceType == DeviceType.Extension)
            {
               // Extensions is read at the same index as ModuleDeviceViewModels, so the two lists
               // are expected to be ordered alike. A module of any other device type leaves Device
               // and Type at their defaults.
               hardwareEditorChangedEventArgs.Device = (DeviceObject) Extensions[SelectedIndex];
               hardwareEditorChangedEventArgs.Type = ModuleHardwareTreeItemType.Extension;
            }
            else if (hardwareEditorDeviceViewModel.DeviceType == DeviceType.Cpu)
            {
               // A CPU module is announced by its type only, with no device object.
               hardwareEditorChangedEventArgs.Device = null;
               hardwareEditorChangedEventArgs.Type = ModuleHardwareTreeItemType.Cpu;
            }
            if (SelectedDeviceEntityViewModel != null)
            {
               hardwareEditorChangedEventArgs.SelectedDevice = SelectedDeviceEntityViewModel.SerialLineIoScannerDeviceEntity;
            }
            hardwareEditorChangedEventArgs.Sender = this;
         }
         else if (SelectedIndex == 100)
         {
            // An analog cartridge in slot 1 is announced by its slot type with no device. Any
            // other case, including a null slot view model, sends PlcEntity.Cartridge1 as the
            // device.
            if (PlcViewModel.Cartridge1DeviceViewModel != null && PlcViewModel.Cartridge1DeviceViewModel.DeviceType == DeviceType.CartridgeAnalogIo)
            {
               hardwareEditorChangedEventArgs.Device = null;
               hardwareEditorChangedEventArgs.Type = ModuleHardwareTreeItemType.CartridgeAnalogIo1Slot;
            }
            else
            {
               hardwareEditorChangedEventArgs.Device = PlcEntity.Cartridge1;
               hardwareEditorChangedEventArgs.Type = ModuleHardwareTreeItemType.Cartridge1;
            }

            hardwareEditorChangedEventArgs.Sender = this;
         }
         else if (SelectedIndex == 200)
         {
            // Makes the same choice as slot 1, for slot 2.
            if (PlcViewModel.Cartridge2DeviceViewModel != null && PlcViewModel.Cartridge2DeviceViewModel.DeviceType == DeviceType.CartridgeAnalogIo)
            {
               hardwareEditorChangedEventArgs.Device = null;
               hardwareEditorChangedEventArgs.Type = ModuleHardwareTreeItemType.CartridgeAnalogIo2Slots;
            }
            else
            {
               hardwareEditorChangedEventArgs.Device = PlcEntity.Cartridge2;
               hardwareEditorChangedEventArgs.Type = ModuleHardwareTreeItemType.Cartridge2;
            }

            hardwareEditorChangedEventArgs.Sender = this;
         }
         else if (SelectedIndex == -1)
         {
            hardwareEditorChangedEventArgs.Device = PlcEntity.Cpu;
            hardwareEditorChangedEventArgs.Type = ModuleHardwareTreeItemType.Plc;
            hardwareEditorChangedEventArgs.Sender = this;
         }
         else if (SelectedIndex == -2)
         {
            hardwareEditorChangedEventArgs.Device = PlcEntity.Cpu;
            hardwareEditorChangedEventArgs.Type = ModuleHardwareTreeItemType.InternalLogicController;
            // When an IO scanner device is selected, its entity is attached. A
            // RemoteServerViewModel then changes the type from InternalLogicController to
            // RemoteServer.
            if (SelectedDeviceEntityViewModel != null)
            {
               hardwareEditorChangedEventArgs.SelectedDevice = SelectedDeviceEntityViewModel.SerialLineIoScannerDeviceEntity;
               if (SelectedDeviceEntityViewModel is RemoteServerViewModel)
               {
                  hardwareEditorChangedEventArgs.Type = ModuleHardwareTreeItemType.RemoteServer;
               }
            }
            hardwareEditorChangedEventArgs.Sender = this;
         }

         PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(hardwareEditorChangedEventArgs);
      }

      /// <summary>
      /// This node manage the keyboard (del) for hardware command.
      /// </summary>
      /// <param name="e">Hardware send key events</param>
      public void ExternKeyCommand(KeyEventArgs e)
      {
         // Acts on key release only. It is suppressed while renaming and skipped when removal is
         // not allowed. Marking the event handled stops it from reaching later handlers.
         if ((e.Key == Key.Delete) && (e.IsUp && !_inRenamingMode) && RemoveDeviceCommandCanExecute())
         {
            e.Handled = true;
            RemoveDeviceCommandExecuteWithNotify();
         }
      }

      /// <summary>
      /// This node is event on change tree item, execute a command
      /// </summary>
      /// <param name="args"> command to execute</param>
      private void HardwareTreeViewCommandHandler(HardwareTreeViewCommandEventArgs args)
      {
         // Null arguments are ignored. Rename and cancel only toggle _inRenamingMode. The event
         // does not pass through the command's enablement, so the deletion branch checks
         // RemoveDeviceCommandCanExecute itself, then removes the device and publishes.
         if (args != null)
         {
            // Rename command
            if (args.RequestedCommand == RequestedCommand.HardwareRenaming)
            {
               _inRenamingMode = true;
            }
            else if (args.RequestedCommand == RequestedCommand.HardwareRenamingCanceled)
            {
               _inRenamingMode = false;
            }
               // Delete command
            else if (args.RequestedCommand == RequestedCommand.HardwareDeletion)
            {
               if (RemoveDeviceCommandCanExecute())
               {
                  RemoveDeviceCommandExecute();
                  PublishSelectionChange();
               }
            }
         }
      }

      #endregion

      #region private helper

      /// <summary>
      /// Remove device command execute with notify current remove device changed to main editor
      /// </summary>
      private void RemoveDeviceCommandExecuteWithNotify()
      {
         // Removal must come before publishing, so that the event describes the selection left
         // after the device is gone.
         RemoveDeviceCommandExecute();
         PublishSelectionChange();
      }

      #endregion

      #region event handler

      protected override void OnCurrentProjectLoaded(object sender, ProjectLoadedEventArgs args)
      {
         // The base handler runs first. Every load then selects the controller and announces it.
         base.OnCurrentProjectLoaded(sender, args);
         SelectCpu();
      }

      protected override void OnCurrentProjectReloaded(object sender, ProjectLoadedEventArgs args)
      {
         base.OnCurrentProjectReloaded(sender, args);
         // A reload moves to the controller view only when args.GoCpuView is true; otherwise the
         // current selection stays.
         if (args.GoCpuView)
         {
            SelectCpu();
         }
      }

      private void SelectCpu()
      {
         // SelectController sets the selection and PublishSelectionChange then tells other
         // editors. This order lets the event carry the new index.
         SelectController();
         PublishSelectionChange();
      }

      private void OnModuleDeviceViewModelsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
      {
         // OldItems is filled for removals, replacements and moves and is null for a reset, so a
         // reset triggers no reselection here.
         if (e.OldItems != null)
         {
            foreach (var item in e.OldItems)
            {
               var module = item as ModuleDeviceViewModel;
               if (module != null)
               {
                  // Only a removed CPU module whose Index equals the current SelectedIndex forces
                  // a return to the controller. Removing any other module leaves the selection as
                  // it is.
                  if (module.DeviceType == DeviceType.Cpu && module.Index == SelectedIndex)
                  {
                     SelectCpu();
                  }
               }
            }
         }
      }

      private void OnPlcViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         if (e == null)
         {
            return;
         }
         // Property names are matched as literal strings, so renaming those properties on the view
         // model silently stops these reactions.
         if (e.PropertyName == "Cartridge1DeviceViewModel")
         {
            // When slot 1 is selected (index 100) and its view model becomes null, the selection
            // falls back to the controller. Slot 2 uses index 200 the same way.
            if (SelectedIndex == 100 && HardwareErrorManagementService.PlcViewModel.Cartridge1DeviceViewModel == null)
            {
               SelectCpu();
            }
         }
         else if (e.PropertyName == "Cartridge2DeviceViewModel")
         {
            if (SelectedIndex == 200 && HardwareErrorManagementService.PlcViewModel.Cartridge2DeviceViewModel == null)
            {
               SelectCpu();
            }
         }
         else if (e.PropertyName == "LineDevicesViewModel")
         {
            // Re-raises the selected device property, so that bindings read it again after the
            // line devices view model changes.
            RaisePropertyChanged("SelectedDeviceEntityViewModel");
         }
      }


      /// <summary>
      /// Update tree component from another editor 
      /// </summary>
      /// <param name="args"> the type of the current device selected</param>
      private void CurrentConfigurationItemChange(CurrentConfigurationItemChangeEventArgs args)
      {
         // Events this presenter published itself are skipped. Otherwise each publish would feed
         // back in and set the selection again.
         if (args != null && args.Sender != this)
         {
            var selectedDeviceEntityViewModel = IoScannerVmHelper.ViewModelFromEntity(args.SelectedDevice);
            // Any exception from the setter clears the selected device instead of escaping the
            // event handler.
            try
            {
               SelectedDeviceEntityViewModel = selectedDeviceEntityViewModel;
            }
            catch (Exception)
            {
               SelectedDeviceEntityViewModel = null;
            }

            // Each tree item type chooses a configuration view and a SelectedIndex, using the same
            // index scheme that PublishSelectionChange reads.
            switch (args.Type)
            {
               case ModuleHardwareTreeItemType.RootSoftware:
                  CurrentConfigurationType = ConfigurationViewType.Catalog;
                  break;
               case ModuleHardwareTreeItemType.Extension:
                  CurrentConfigurationType = ConfigurationViewType.Extension;
                  var extension = args.Device as ModuleExtensionObject;
                  // IndexOf yields -1 for a device that is not found in Extensions, and this class
                  // also uses -1 for the PLC entry.
                  SelectedIndex = Extensions.IndexOf(extension);
                  break;
               case ModuleHardwareTreeItemType.Cpu:
                  CurrentConfigurationType = ConfigurationViewType.CpuProperty;
                  // First throws InvalidOperationException when no module has the Cpu device type.
                  SelectedIndex = PlcViewModel.ModuleDeviceViewModels.First(m => m.DeviceType == DeviceType.Cpu).Index;
                  break;

               case ModuleHardwareTreeItemType.ExtensionWithSerialLine:
                  // A CpuDeviceObject device chooses the CPU view and anything else the extension
                  // view. In both cases the index is looked up among the extensions.
                  CurrentConfigurationType = args.Device is CpuDeviceObject ? ConfigurationViewType.CpuWithSerialLineProperty : ConfigurationViewType.ExtensionWithSerialLineProperty;
                  extension = args.Device as ModuleExtensionObject;
                  SelectedIndex = Extensions.IndexOf(extension);
                  break;
               case ModuleHardwareTreeItemType.StandAloneCpu:
                  CurrentConfigurationType = args.Device is CpuDeviceObject ? ConfigurationViewType.CpuStandAloneProperty : ConfigurationViewType.ExtensionStandAloneProperty;
                  extension = args.Device as ModuleExtensionObject;
                  SelectedIndex = Extensions.IndexOf(extension);
                  break;
               case ModuleHardwareTreeItemType.CartridgeWithPowerSupply:
                  CurrentConfigurationType = ConfigurationViewType.CartridgeWithPowerSupplyProperty;
                  extension = args.Device as ModuleExtensionObject;
                  SelectedIndex = Extensions.IndexOf(extension);
                  break;
               case ModuleHardwareTreeItemType.AnalogIoCartridge:
                  CurrentConfigurationType = ConfigurationViewType.CartridgeIoAnalog;
                  extension = args.Device as ModuleExtensionObject;
                  // An extension device maps to its list position. Otherwise the device is
                  // compared by reference with the two cartridge slots: PlcEntity.Cartridge2, for
                  // example, gives 200. A device that matches neither slot falls back to -1.
                  if (extension != null)
                  {
                     SelectedIndex = Extensions.IndexOf(extension);
                  }
                  else if (args.Device == PlcEntity.Cartridge1)
                  {
                     SelectedIndex = 100;
                  }
                  else if (args.Device == PlcEntity.Cartridge2)
                  {
                     SelectedIndex = 200;
                  }
                  else
                  {
                     SelectedIndex = -1;
                  }
                  break;
               case ModuleHardwareTreeItemType.CartridgeAnalogIo:
               case ModuleHardwareTreeItemType.Expansion21:
                  CurrentConfigurationType = ConfigurationViewType.ExtensionIoAnalog;
                  extension = args.Device as ModuleExtensionObject;
                  SelectedIndex = Extensions.IndexOf(extension);
                  break;
               case ModuleHardwareTreeItemType.CartridgeDigitalIo:
                  CurrentConfigurationType = ConfigurationViewType.ExtensionIoDigital;
                  extension = args.Device as ModuleExtensionObject;
                  SelectedIndex = Extensions.IndexOf(extension);
                  break;
               case ModuleHardwareTreeItemType.DigitalIoCartridge:
                  CurrentConfigurationType = ConfigurationViewType.CartridgeIoDigital;
                  extension = args.Device as ModuleExtensionObject;
                  if (extension != null)
                  {
                     SelectedIndex = Extensions.IndexOf(extension);
                  }
                  else if (args.Device == PlcEntity.Cartridge1)
                  {
                     SelectedIndex = 100;
                  }
                  else if (args.Device == PlcEntity.Cartridge2)
                  {
                     SelectedIndex = 200;
                  }
                  else
                  {
                     SelectedIndex = -1;
                  }
                  break;
               case ModuleHardwareTreeItemType.SerialLineLinkAndMasterPort:
               case ModuleHardwareTreeItemType.SerialIoScanner:
               case ModuleHardwareTreeItemType.AsciiManager:
               case ModuleHardwareTreeItemType.ModbusSerialSlave:
               case ModuleHardwareTreeItemType.InternalModbusRtuSlave:
               case ModuleHardwareTreeItemType.InternalModbusRtuMaster:
               case ModuleHardwareTreeItemType.InternalAsciiRtuMaster:
               case ModuleHardwareTreeItemType.InternalEthernetMaster:
               case ModuleHardwareTreeItemType.InternalLogicController:
               case ModuleHardwareTreeItemType.DeviceWithSerialLine:
                  // busCouplerSl is the serial line number reported by the catalogue item for
                  // MainReference. Port numbers up to that value take the first branch.
                  var busCouplerSl = ServiceLocator.Current.GetInstance<ICatalogueService>().GetCatalogueItem(MainReference).GetSerialLineNumber();
                  // For example, with a value of 2, port 1 selects SerialLineConfigurationPortZero
                  // and port 2 selects SerialLineConfigurationPortOne. Port 3 goes to the else
                  // branch and always gets SerialLineConfigurationPortZero.
                  if (args.SerialLinePortNumber <= busCouplerSl)
                  {
                     if (ShowBusCoupler)
                     {
                        SelectedIndex = -2;
                     }
                     else
                     {
                        SelectedIndex = -1;
                     }
                     CurrentConfigurationType = args.SerialLinePortNumber == 1 ? ConfigurationViewType.SerialLineConfigurationPortZero : ConfigurationViewType.SerialLineConfigurationPortOne;
                  }
                  else
                  {
                     CurrentConfigurationType = ConfigurationViewType.SerialLineConfigurationPortZero;
                     if (ShowBusCoupler)
                     {
                        SelectedIndex = -2;
                     }
                     else
                     {
                        // Without the bus coupler, cartridge 1 is preferred over cartridge 2 when
                        // both carry an additional serial line configuration. If neither does,
                        // SelectedIndex keeps its previous value.
                        if (PlcEntity.Cartridge1 != null && PlcEntity.Cartridge1.AdditionalSerialLineConfiguration != null)
                        {
                           SelectedIndex = 100;
                        }
                        else if (PlcEntity.Cartridge2 != null && PlcEntity.Cartridge2.AdditionalSerialLineConfiguration != null)
                        {
                           SelectedIndex = 200;
                        }
                     }
                  }

                  break;
               case ModuleHardwareTreeItemType.EthernetPort:
               case ModuleHardwareTreeItemType.InternalEthernetSlave:
               case ModuleHardwareTreeItemType.EtherNetIP:
                  CurrentConfigurationType = ConfigurationViewType.EthernetConfigurationPort;
                  extension = args.Device as ModuleExtensionObject;
                  SelectedIndex = Extensions.IndexOf(extension);
                  break;
               case ModuleHardwareTreeItemType.Controller:
                  CurrentConfigurationType = ConfigurationViewType.ControllerProperty;
                  extension = args.Device as ModuleExtensionObject;
                  SelectedIndex = Extensions.IndexOf(extension);
                  break;
               case ModuleHardwareTreeItemType.Plc:
               case ModuleHardwareTreeItemType.TreeView:
               case ModuleHardwareTreeItemType.Power0:
                  CurrentConfigurationType = ConfigurationViewType.HardwareProperty;
                  SelectedIndex = -1;
                  break;
               case ModuleHardwareTreeItemType.HighSpeedIo:
                  CurrentConfigurationType = ConfigurationViewType.HighSpeedIoConfiguration;
                  // With the bus coupler shown, -2 selects the entry that PublishSelectionChange
                  // announces as InternalLogicController; otherwise -1 selects the PLC entry.
                  if (ShowBusCoupler)
                  {
                     SelectedIndex = -2;
                  }
                  else
                  {
                     SelectedIndex = -1;
                  }
                  break;

               case ModuleHardwareTreeItemType.Feature:
                  CurrentConfigurationType = ConfigurationViewType.FeatureConfiguration;
                  SelectedIndex = -1;
                  break;
               case ModuleHardwareTreeItemType.Axis:
                  CurrentConfigurationType = ConfigurationViewType.AxisConfiguration;
                  SelectedIndex = -1;
                  break;
               case ModuleHardwareTreeItemType.CpuBuiltInIo:
               case ModuleHardwareTreeItemType.Profibus:
               case ModuleHardwareTreeItemType.RemoteServer:
               case ModuleHardwareTreeItemType.CanOpenConnection:
                  CurrentConfigurationType = ConfigurationViewType.DeviceProperty;
                  // Follows the same bus coupler rule as HighSpeedIo, choosing between -2 and -1.
                  if (ShowBusCoupler)
                  {
                     SelectedIndex = -2;
                  }
                  else
                  {
                     SelectedIndex = -1;
                  }
                  break;

               // The cartridge types set the fixed slot indices directly: 100 for slot 1 and 200
               // for slot 2.
               case ModuleHardwareTreeItemType.Cartridge1:
                  CurrentConfigurationType = ConfigurationViewType.Cartridge1;
                  SelectedIndex = 100;
                  break;
               case ModuleHardwareTreeItemType.Cartridge2:
                  CurrentConfigurationType = ConfigurationViewType.Cartridge2;
                  SelectedIndex = 200;
                  break;
               case ModuleHardwareTreeItemType.CartridgeAnalogIo1Slot:
                  CurrentConfigurationType = ConfigurationViewType.CartridgeAnalogIo1Slot;
                  SelectedIndex = 100;
                  break;
               case ModuleHardwareTreeItemType.CartridgeAnalogIo2Slots:
                  CurrentConfigurationType = ConfigurationViewType.CartridgeAnalogIo2Slots;
                  SelectedIndex = 200;
                  break;
               default:
                  // Any item type without a case lands here and throws, so a new tree item type
                  // needs its own case.
                  throw new ArgumentOutOfRangeException();
            }
         }
      }

      /// <summary>
      /// Update device entity values
      /// </summary>
      /// <param name="args"> modified device</param>
      private void CurrentConfigurationItemUpdate(CurrentConfigurationItemUpdateEventArgs args)
      {
         // Expects args and its SelectedDeviceEntityViewModel to be non-null. Only a serial device
         // with an entity is kept as the selection; any other update clears it.
         if (args.SelectedDeviceEntityViewModel.DeviceGeneralType == IoScannerDeviceType.Serial && args.SelectedDeviceEntityViewModel.SerialLineIoScannerDeviceEntity != null)
         {
            SelectedDeviceEntityViewModel = args.SelectedDeviceEntityViewModel;
         }
         else
         {
            SelectedDeviceEntityViewModel = null;
         }
      }

      #endregion
   }
}
