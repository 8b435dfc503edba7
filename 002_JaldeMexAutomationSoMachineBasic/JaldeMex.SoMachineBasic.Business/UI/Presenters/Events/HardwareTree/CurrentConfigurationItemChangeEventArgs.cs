using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree
{
    /// <summary>
    /// The item of the hardware configuration that the tree or the editor selected.
    /// </summary>
    public class CurrentConfigurationItemChangeEventArgs
    {
        /// <summary>
        /// The editor shows the item's panel unless the publisher says otherwise: the hardware
        /// view's selections and double-clicks open their page.
        /// </summary>
        public CurrentConfigurationItemChangeEventArgs()
        {
            DoRefreshModuleEditor = true;
        }

        public object Sender { get; set; }

        public DeviceObject Device { get; set; }

        public ModuleHardwareTreeItemType Type { get; set; }

        public int SerialLinePortNumber { get; set; }

        public SerialLineIoScannerDeviceEntity SelectedDevice { get; set; }

        /// <summary>
        /// The configuration editor shows the item's panel.
        /// </summary>
        public bool DoRefreshModuleEditor { get; set; }
    }
}
