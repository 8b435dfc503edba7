using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// Changes of the hardware configuration that touch more than one device.
    /// </summary>
    public static class PlcHelper
    {
        /// <summary>
        /// The configuration as it was before the last change the editor made (see CreatePlcBackup).
        /// </summary>
        public static PlcEntity Backup { get; private set; }

        /// <summary>
        /// Keeps the devices of the configuration as they are now, before a CPU, cartridge or
        /// module change.
        /// </summary>
        public static void CreatePlcBackup(PlcEntity plc)
        {
            var backup = new PlcEntity
            {
                Cpu = plc.Cpu,
                Cartridge1 = plc.Cartridge1,
                Cartridge2 = plc.Cartridge2,
                SerialLineConfiguration = plc.SerialLineConfiguration
            };
            foreach (var extension in plc.Extensions)
            {
                backup.Extensions.Add(extension);
            }
            Backup = backup;
        }

        /// <summary>
        /// Gives a cartridge the slot and the I/O addresses of its position (100 or 200).
        /// </summary>
        public static void UpdateIoAddressForCartridge(CartridgeObject cartridge, int position)
        {
            cartridge.Slot = position / 100;
            CatalogHelper.SetAddresses(cartridge, position);
        }

        /// <summary>
        /// Message blocks on a serial line the configuration no longer has go back to the first
        /// line of the controller.
        /// </summary>
        public static void UpdateMessageBlocks(ProjectDescriptor project)
        {
            var plc = project.HardwareConfiguration.Plc;
            bool hasSecondLine = (plc.Cpu != null && plc.Cpu.AdditionalSerialLineConfiguration != null)
                || new DeviceObject[] { plc.Cartridge1, plc.Cartridge2 }.Any(c => c != null && c.AdditionalSerialLineConfiguration != null);
            foreach (var block in project.SoftwareConfiguration.MessageBlocks.Where(b => b.Port > 1 && !hasSecondLine))
            {
                block.Port = 1;
            }
        }
    }
}
