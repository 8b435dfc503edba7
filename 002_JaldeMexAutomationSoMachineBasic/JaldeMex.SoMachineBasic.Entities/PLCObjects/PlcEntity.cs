using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// The PLC of the project: the controller, its cartridges, its expansion modules and its
    /// embedded serial line.
    /// </summary>
    public class PlcEntity
    {
        public PlcEntity()
        {
            Extensions = new ObservableCollection<ModuleExtensionObject>();
        }

        public CpuDeviceObject Cpu { get; set; }

        public CartridgeObject Cartridge1 { get; set; }

        public CartridgeObject Cartridge2 { get; set; }

        public ObservableCollection<ModuleExtensionObject> Extensions { get; private set; }

        /// <summary>
        /// The first serial line of the controller (port 1).
        /// </summary>
        public SerialLineEntity SerialLineConfiguration { get; set; }
    }
}
