/*
 * Gathers what the device information view shows for one device. When no device is given, it falls
 * back to the CPU of the PLC view model's entity. If that is missing too, Device, CatalogueItem
 * and DeviceInformationsViewModel stay null and the text properties return null. The catalogue
 * item is looked up once, by reference, in the constructor.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// The information of a device (the controller when none is given): reference, description
    /// and I/O counts from the catalogue.
    /// </summary>
    public class DeviceController : ModuleEditorController
    {
        public DeviceController(PlcViewModel plcViewModel, DeviceObject device, ConfigurationViewType configurationViewType)
        {
            PlcViewModel = plcViewModel;
            // A device passed in takes priority. Otherwise a null plcViewModel or a null PlcEntity
            // leaves Device null without throwing.
            Device = device ?? (plcViewModel == null || plcViewModel.PlcEntity == null ? null : plcViewModel.PlcEntity.Cpu);
            ConfigurationViewType = configurationViewType;
            // The catalogue is resolved through the service locator, so a catalogue service must
            // be registered before any device is given.
            CatalogueItem = Device == null ? null : ServiceLocator.Current.GetInstance<ICatalogueService>().GetCatalogueItem(Device.Reference);
            DeviceInformationsViewModel = Device == null ? null : new DeviceInformationsViewModel(Device, CatalogueItem);
        }

        public PlcViewModel PlcViewModel { get; private set; }

        public DeviceObject Device { get; private set; }

        public ConfigurationViewType ConfigurationViewType { get; private set; }

        public CatalogueItem CatalogueItem { get; private set; }

        public DeviceInformationsViewModel DeviceInformationsViewModel { get; private set; }

        public string Reference
        {
            get { return Device == null ? null : Device.Reference; }
        }

        public string Description
        {
            // This also covers a reference that has no catalogue item.
            get { return CatalogueItem == null ? null : CatalogueItem.Description; }
        }

        /// <summary>
        /// For example "9 DI, 7 DO, 2 AI".
        /// </summary>
        public string IoSummary
        {
            get
            {
                if (Device == null)
                {
                    return null;
                }
                // Counts of zero are left out. For example, 9 DI, 0 DO, 2 AI and 0 AO give "9 DI,
                // 2 AI". A device with no I/O at all gives an empty string, not null.
                var parts = new System.Collections.Generic.List<string>();
                if (Device.DigitalInputs.Count > 0) parts.Add(Device.DigitalInputs.Count + " DI");
                if (Device.DigitalOutputs.Count > 0) parts.Add(Device.DigitalOutputs.Count + " DO");
                if (Device.AnalogInputs.Count > 0) parts.Add(Device.AnalogInputs.Count + " AI");
                if (Device.AnalogOutputs.Count > 0) parts.Add(Device.AnalogOutputs.Count + " AO");
                return string.Join(", ", parts);
            }
        }
    }
}
