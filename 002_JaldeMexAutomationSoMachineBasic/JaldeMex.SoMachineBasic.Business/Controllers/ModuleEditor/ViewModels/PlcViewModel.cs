using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// The PLC as the hardware configuration shows it: the devices on the bus, the cartridges, the
    /// bus power budget and the configuration errors.
    /// </summary>
    public class PlcViewModel : ViewModelBase
    {
        private ModuleDeviceViewModel _cartridge1DeviceViewModel;
        private ModuleDeviceViewModel _cartridge2DeviceViewModel;
        private readonly IoBusConsumption _localIoBusConsumption = new IoBusConsumption();

        public PlcViewModel()
        {
            ModuleDeviceViewModels = new ObservableCollection<ModuleDeviceViewModel>();
            Errors = new ObservableCollection<string>();
        }

        public PlcEntity PlcEntity { get; private set; }

        /// <summary>
        /// The controller (index 0) and the expansion modules in bus order.
        /// </summary>
        public ObservableCollection<ModuleDeviceViewModel> ModuleDeviceViewModels { get; private set; }

        /// <summary>
        /// The controller's entry in the device list, or null without a controller.
        /// </summary>
        public CpuDeviceViewModel CpuDeviceViewModel
        {
            get { return ModuleDeviceViewModels.Count > 0 ? ModuleDeviceViewModels[0] as CpuDeviceViewModel : null; }
        }

        public ModuleDeviceViewModel Cartridge1DeviceViewModel
        {
            get { return _cartridge1DeviceViewModel; }
            private set
            {
                _cartridge1DeviceViewModel = value;
                OnPropertyChanged("Cartridge1DeviceViewModel");
            }
        }

        public ModuleDeviceViewModel Cartridge2DeviceViewModel
        {
            get { return _cartridge2DeviceViewModel; }
            private set
            {
                _cartridge2DeviceViewModel = value;
                OnPropertyChanged("Cartridge2DeviceViewModel");
            }
        }

        /// <summary>
        /// The bus power budget; the same object throughout, its figures computed again on each
        /// refresh.
        /// </summary>
        public IoBusConsumption LocalIoBusConsumption
        {
            get { return _localIoBusConsumption; }
        }

        public ObservableCollection<string> Errors { get; private set; }

        public bool HasErrors
        {
            get { return Errors.Count > 0; }
        }

        /// <summary>
        /// Error when the configuration check found a fault, None otherwise; the Configuration
        /// tab's status icon shows it.
        /// </summary>
        public DeviceMessageLevel MaxErrorLevel
        {
            get { return HasErrors ? DeviceMessageLevel.Error : DeviceMessageLevel.None; }
        }

        /// <summary>
        /// Reads the PLC again: devices, cartridges, consumption; the errors are given by the caller.
        /// </summary>
        public void Refresh(PlcEntity plc, ICatalogueService catalogue, System.Collections.Generic.IEnumerable<string> errors)
        {
            PlcEntity = plc;
            ModuleDeviceViewModels.Clear();
            if (plc != null && plc.Cpu != null)
            {
                ModuleDeviceViewModels.Add(new CpuDeviceViewModel(plc.Cpu));
                foreach (var extension in plc.Extensions)
                {
                    ModuleDeviceViewModels.Add(new ModuleDeviceViewModel(extension, DeviceType.Extension, extension.Index));
                }
            }
            OnPropertyChanged("CpuDeviceViewModel");
            Cartridge1DeviceViewModel = CartridgeViewModel(plc == null ? null : plc.Cartridge1, 100);
            Cartridge2DeviceViewModel = CartridgeViewModel(plc == null ? null : plc.Cartridge2, 200);
            _localIoBusConsumption.CopyFrom(IoBusConsumption.Compute(plc, catalogue));
            OnPropertyChanged("LocalIoBusConsumption");
            Errors.Clear();
            foreach (var error in errors)
            {
                Errors.Add(error);
            }
            OnPropertyChanged("HasErrors");
            OnPropertyChanged("MaxErrorLevel");
        }

        private static ModuleDeviceViewModel CartridgeViewModel(CartridgeObject cartridge, int index)
        {
            if (cartridge == null)
            {
                return null;
            }
            return new ModuleDeviceViewModel(cartridge, cartridge.AnalogInputs.Count > 0 ? DeviceType.CartridgeAnalogIo : DeviceType.Cartridge, index);
        }
    }
}
