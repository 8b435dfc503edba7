using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// The hardware configuration: the controller, its cartridges and its expansion modules. The
    /// catalogue reference to add, replace or place is set by a drop from the catalogue
    /// (CatalogueReference); the selection is a bus position (0 controller, 1.. expansions), 100
    /// or 200 for the cartridge slots, -1 for the PLC and -2 for a bus coupler.
    /// </summary>
    public class HardwareConfigurationController : BaseController<IModuleEditorView>
    {
        public const double MinimumZoom = 0.5;
        public const double MaximumZoom = 2.0;
        private int _selectedIndex = -1;
        private double _zoom = 1.0;
        private ConfigurationViewType _currentConfigurationType;
        private IoScannerDeviceViewModel _selectedDeviceEntityViewModel;
        private DeviceObject _draggedDevice;
        private int _dragOverPosition = -1;

        public HardwareConfigurationController()
        {
            HardwareErrorManagementService.Refresh();
        }

        public HardwareErrorManagementService HardwareErrorManagementService
        {
            get { return HardwareErrorManagementService.Instance; }
        }

        public ICatalogueService Catalogue
        {
            get { return ServiceLocator.Current.GetInstance<ICatalogueService>(); }
        }

        public PlcEntity PlcEntity
        {
            get { return CurrentProject.HardwareConfiguration.Plc; }
        }

        public PlcViewModel PlcViewModel
        {
            get { return HardwareErrorManagementService.PlcViewModel; }
        }

        public ObservableCollection<ModuleDeviceViewModel> ModuleDeviceViewModels
        {
            get { return PlcViewModel.ModuleDeviceViewModels; }
        }

        /// <summary>
        /// The devices in bus order, the controller first, as the selection indexes them.
        /// </summary>
        public IList Extensions
        {
            get { return new List<object>(new object[] { PlcEntity.Cpu }.Concat(PlcEntity.Extensions)); }
        }

        public string MainReference
        {
            get { return PlcEntity.Cpu == null ? null : PlcEntity.Cpu.Reference; }
        }

        /// <summary>
        /// The head of the configuration is a bus coupler rather than a controller.
        /// </summary>
        public bool ShowBusCoupler
        {
            get
            {
                var item = Catalogue.GetCatalogueItem(MainReference);
                return item != null && item.Family == "BusCoupler";
            }
        }

        /// <summary>
        /// The catalogue reference the next add, replace or place command uses.
        /// </summary>
        public string CatalogueReference { get; set; }

        /// <summary>
        /// The bus position the move command takes the selected expansion to.
        /// </summary>
        public int TargetIndex { get; set; }

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                _selectedIndex = value;
                RaisePropertyChanged("SelectedIndex");
            }
        }

        public double Zoom
        {
            get { return _zoom; }
            private set
            {
                _zoom = value;
                RaisePropertyChanged("Zoom");
            }
        }

        public ConfigurationViewType CurrentConfigurationType
        {
            get { return _currentConfigurationType; }
            set
            {
                _currentConfigurationType = value;
                RaisePropertyChanged("CurrentConfigurationType");
            }
        }

        public IoScannerDeviceViewModel SelectedDeviceEntityViewModel
        {
            get { return _selectedDeviceEntityViewModel; }
            set
            {
                _selectedDeviceEntityViewModel = value;
                RaisePropertyChanged("SelectedDeviceEntityViewModel");
            }
        }

        /// <summary>
        /// Error when the configuration check found a fault, None otherwise.
        /// </summary>
        public DeviceMessageLevel MaxErrorLevel
        {
            get { return PlcViewModel.MaxErrorLevel; }
        }

        /// <summary>
        /// The device being dropped on the configuration; its reference is the one the next add,
        /// replace or place command uses.
        /// </summary>
        public DeviceObject DraggedDevice
        {
            get { return _draggedDevice; }
            set
            {
                _draggedDevice = value;
                CatalogueReference = value == null ? null : value.Reference;
            }
        }

        /// <summary>
        /// Where the dragged device goes: -1 the controller, 100 or 200 a cartridge slot, else the
        /// bus position a module is added or moved to.
        /// </summary>
        public int DragOverPosition
        {
            get { return _dragOverPosition; }
            set
            {
                // 0 is the gap after the controller (no module before it): bus position 1.
                _dragOverPosition = value == 0 ? 1 : value;
                TargetIndex = _dragOverPosition;
            }
        }

        public bool IsCpu(string reference)
        {
            return CatalogHelper.IsCpu(reference);
        }

        public bool IsCartridge(string reference)
        {
            return CatalogHelper.IsCartridge(reference);
        }

        /// <summary>
        /// An expansion module, which goes on the bus after the controller.
        /// </summary>
        public bool IsModule(string reference)
        {
            return CatalogHelper.IsTM(reference);
        }

        /// <summary>
        /// A compact controller (brick), which is dropped like a controller.
        /// </summary>
        public bool IsBrick(string reference)
        {
            return CatalogHelper.IsXintuCpu(reference);
        }

        /// <summary>
        /// Puts the dragged module in place of <paramref name="destination"/>: the module itself
        /// when it was moved on the bus, a new module of its reference when it comes from the
        /// catalogue (the destination's settings are lost).
        /// </summary>
        public void ReplaceExpansion(bool moved, ModuleExtensionObject destination)
        {
            int position = PlcEntity.Extensions.IndexOf(destination);
            if (position < 0 || DraggedDevice == null)
            {
                return;
            }
            if (moved)
            {
                var module = (ModuleExtensionObject)DraggedDevice;
                PlcEntity.Extensions.Remove(module);
                PlcEntity.Extensions[PlcEntity.Extensions.IndexOf(destination)] = module;
                Readdress();
                HardwareErrorManagementService.Refresh();
                SelectedIndex = module.Index;
            }
            else
            {
                SelectedIndex = position + 1;
                if (ReplaceExtensionCommandCanExecute())
                {
                    ReplaceExtensionCommandExecute();
                }
            }
        }

        private ModuleExtensionObject SelectedExtension
        {
            get { return SelectedIndex >= 1 && SelectedIndex <= PlcEntity.Extensions.Count ? PlcEntity.Extensions[SelectedIndex - 1] : null; }
        }

        /// <summary>
        /// Selects the controller, or the PLC while the configuration has none (a project being
        /// loaded), so that the selection always names an item.
        /// </summary>
        public void SelectController()
        {
            SelectedIndex = PlcEntity.Cpu == null ? -1 : 0;
        }

        /// <summary>
        /// Sets the controller of a new configuration, or replaces it (see ReplaceCpuCommandExecute).
        /// </summary>
        public void SetController(string reference)
        {
            CatalogueReference = reference;
            ReplaceCpuCommandExecute();
        }

        protected override void OnCurrentProjectLoaded(object sender, ProjectLoadedEventArgs args)
        {
            base.OnCurrentProjectLoaded(sender, args);
            HardwareErrorManagementService.Refresh();
        }

        protected override void OnCurrentProjectReloaded(object sender, ProjectLoadedEventArgs args)
        {
            base.OnCurrentProjectReloaded(sender, args);
            HardwareErrorManagementService.Refresh();
        }

        #region Commands

        public bool ZoomInCommandCanExcecute()
        {
            return Zoom < MaximumZoom;
        }

        public void ZoomInCommandExcecute()
        {
            Zoom = System.Math.Min(MaximumZoom, Zoom + 0.25);
        }

        public bool ZoomOutCommandCanExcecute()
        {
            return Zoom > MinimumZoom;
        }

        public void ZoomOutCommandExcecute()
        {
            Zoom = System.Math.Max(MinimumZoom, Zoom - 0.25);
        }

        public bool MoveLeftCommandCanExecute()
        {
            return SelectedExtension != null && SelectedIndex > 1;
        }

        public void MoveLeftCommandExecute()
        {
            MoveExtension(SelectedIndex, SelectedIndex - 1);
        }

        public bool MoveRightCommandCanExecute()
        {
            return SelectedExtension != null && SelectedIndex < PlcEntity.Extensions.Count;
        }

        public void MoveRightCommandExecute()
        {
            MoveExtension(SelectedIndex, SelectedIndex + 1);
        }

        public bool MoveExtensionCommandCanExecute()
        {
            return SelectedExtension != null && TargetIndex >= 1 && TargetIndex <= PlcEntity.Extensions.Count && TargetIndex != SelectedIndex;
        }

        public void MoveExtensionCommandExecute()
        {
            MoveExtension(SelectedIndex, TargetIndex);
        }

        /// <summary>
        /// An expansion module or a cartridge can be removed; the controller cannot.
        /// </summary>
        public bool RemoveDeviceCommandCanExecute()
        {
            return SelectedExtension != null || (SelectedIndex == 100 && PlcEntity.Cartridge1 != null) || (SelectedIndex == 200 && PlcEntity.Cartridge2 != null);
        }

        public void RemoveDeviceCommandExecute()
        {
            if (SelectedIndex == 100)
            {
                PlcEntity.Cartridge1 = null;
                SelectController();
            }
            else if (SelectedIndex == 200)
            {
                PlcEntity.Cartridge2 = null;
                SelectController();
            }
            else
            {
                PlcEntity.Extensions.Remove(SelectedExtension);
                Readdress();
                SelectedIndex = System.Math.Min(SelectedIndex, PlcEntity.Extensions.Count);
            }
            HardwareErrorManagementService.Refresh();
        }

        /// <summary>
        /// An expansion module can be added while the controller accepts more of them.
        /// </summary>
        public bool AddExtensionCommandCanExecute()
        {
            var cpu = Catalogue.GetCatalogueItem(MainReference);
            return cpu != null && CatalogHelper.IsTM(CatalogueReference) && PlcEntity.Extensions.Count < cpu.MaxExpansions;
        }

        /// <summary>
        /// Adds the module at the drop position (a bus position from 1), or last without one.
        /// </summary>
        public void AddExtensionCommandExecute()
        {
            int position = DragOverPosition >= 1 && DragOverPosition <= PlcEntity.Extensions.Count ? DragOverPosition : PlcEntity.Extensions.Count + 1;
            var extension = (ModuleExtensionObject)CatalogHelper.CreateDevice(CatalogueReference, position);
            PlcEntity.Extensions.Insert(position - 1, extension);
            Readdress();
            HardwareErrorManagementService.Refresh();
            SelectedIndex = extension.Index;
        }

        public bool ReplaceExtensionCommandCanExecute()
        {
            return SelectedExtension != null && CatalogHelper.IsTM(CatalogueReference) && CatalogueReference != SelectedExtension.Reference;
        }

        /// <summary>
        /// Puts a module of another reference in place of the selected one; its settings are lost.
        /// </summary>
        public void ReplaceExtensionCommandExecute()
        {
            var old = SelectedExtension;
            if (AttachedView != null && !AttachedView.AskReplaceModuleLoosingSymbolOrCommentConfirmation(old.Reference, CatalogueReference))
            {
                return;
            }
            var extension = (ModuleExtensionObject)CatalogHelper.CreateDevice(CatalogueReference, old.Index);
            PlcEntity.Extensions[old.Index - 1] = extension;
            HardwareErrorManagementService.Refresh();
        }

        public bool ReplaceCpuCommandCanExecute()
        {
            return CatalogHelper.IsCpu(CatalogueReference) && CatalogueReference != MainReference;
        }

        /// <summary>
        /// Sets a controller of another reference. The expansion modules it cannot take (beyond
        /// its maximum) are removed and shown to the user; the serial line of port 1 is kept.
        /// </summary>
        public void ReplaceCpuCommandExecute()
        {
            var cpu = (CpuDeviceObject)CatalogHelper.CreateDevice(CatalogueReference, 0);
            var item = Catalogue.GetCatalogueItem(CatalogueReference);
            if (PlcEntity.Cpu == null)
            {
                PlcEntity.Cpu = cpu;
            }
            else
            {
                PlcEntity.Cpu.TakeFrom(cpu);
            }
            if (PlcEntity.SerialLineConfiguration == null)
            {
                PlcEntity.SerialLineConfiguration = new SerialLineEntity();
            }
            var removed = PlcEntity.Extensions.Skip(item.MaxExpansions).ToList();
            foreach (var extension in removed)
            {
                PlcEntity.Extensions.Remove(extension);
            }
            if (item.CartridgeSlots < 2)
            {
                PlcEntity.Cartridge2 = null;
            }
            if (item.CartridgeSlots < 1)
            {
                PlcEntity.Cartridge1 = null;
            }
            CurrentProject.HardwareConfiguration.ControllerReference = cpu.Reference;
            if (removed.Count > 0 && AttachedView != null)
            {
                AttachedView.DisplayUncompatibleExpansion(cpu.Reference, removed.Select(r => r.Reference));
            }
            HardwareErrorManagementService.Refresh();
            SelectController();
        }

        /// <summary>
        /// A cartridge goes in the first free slot the controller has.
        /// </summary>
        public bool PlaceCartridgeCommandCanExecute()
        {
            return CatalogHelper.IsCartridge(CatalogueReference) && DropCartridgeSlot() > 0;
        }

        public void PlaceCartridgeCommandExecute()
        {
            int slot = DropCartridgeSlot();
            var cartridge = (CartridgeObject)CatalogHelper.CreateDevice(CatalogueReference, slot);
            if (slot == 1)
            {
                PlcEntity.Cartridge1 = cartridge;
            }
            else
            {
                PlcEntity.Cartridge2 = cartridge;
            }
            HardwareErrorManagementService.Refresh();
            SelectedIndex = slot * 100;
        }

        #endregion

        /// <summary>
        /// The slot a cartridge is dropped on (DragOverPosition 100 or 200) when the controller
        /// has it, else the first free slot.
        /// </summary>
        private int DropCartridgeSlot()
        {
            var cpu = Catalogue.GetCatalogueItem(MainReference);
            int slot = DragOverPosition / 100;
            if ((DragOverPosition == 100 || DragOverPosition == 200) && cpu != null && slot <= cpu.CartridgeSlots)
            {
                return slot;
            }
            return FreeCartridgeSlot();
        }

        private int FreeCartridgeSlot()
        {
            var cpu = Catalogue.GetCatalogueItem(MainReference);
            int slots = cpu == null ? 0 : cpu.CartridgeSlots;
            if (slots >= 1 && PlcEntity.Cartridge1 == null)
            {
                return 1;
            }
            return slots >= 2 && PlcEntity.Cartridge2 == null ? 2 : 0;
        }

        private void MoveExtension(int from, int to)
        {
            PlcEntity.Extensions.Move(from - 1, to - 1);
            Readdress();
            HardwareErrorManagementService.Refresh();
            SelectedIndex = to;
        }

        /// <summary>
        /// The I/O addresses follow the bus position of each module.
        /// </summary>
        private void Readdress()
        {
            for (int i = 0; i < PlcEntity.Extensions.Count; i++)
            {
                CatalogHelper.SetAddresses(PlcEntity.Extensions[i], i + 1);
            }
        }
    }
}
