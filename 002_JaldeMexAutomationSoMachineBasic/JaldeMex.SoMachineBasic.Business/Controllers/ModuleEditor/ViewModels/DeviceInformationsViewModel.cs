/*
 * Wraps a device for the information page and takes the text shown from the description of its
 * catalogue item, if there is one.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// What the device information page shows: the device and its catalogue description.
    /// </summary>
    public class DeviceInformationsViewModel
    {
        public DeviceInformationsViewModel(DeviceObject device, CatalogueItem catalogueItem)
        {
            HardwareDeviceViewModel = new HardwareDeviceViewModel(device);
            // A missing catalogue item leaves Description null instead of throwing.
            Description = catalogueItem == null ? null : catalogueItem.Description;
        }

        public HardwareDeviceViewModel HardwareDeviceViewModel { get; private set; }

        public string Description { get; private set; }
    }
}
