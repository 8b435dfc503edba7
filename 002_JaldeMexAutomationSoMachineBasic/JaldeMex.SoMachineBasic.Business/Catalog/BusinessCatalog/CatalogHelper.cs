using System;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog
{
    /// <summary>
    /// What a catalogue reference is, and the devices built from it.
    /// </summary>
    public static class CatalogHelper
    {
        public const string CpuFamily = "Cpu";
        public const string ExpansionFamily = "Expansion";
        public const string CartridgeFamily = "Cartridge";

        public static bool IsCpu(string reference)
        {
            return IsFamily(reference, CpuFamily);
        }

        /// <summary>
        /// True for an expansion module of the I/O bus.
        /// </summary>
        public static bool IsTM(string reference)
        {
            return IsFamily(reference, ExpansionFamily);
        }

        public static bool IsCartridge(string reference)
        {
            return IsFamily(reference, CartridgeFamily);
        }

        /// <summary>
        /// True for an expansion module of the former generation (product line "TM2").
        /// </summary>
        public static bool IsTM2(CatalogueItem item)
        {
            return item != null && item.Family == ExpansionFamily && item.Line == "TM2";
        }

        /// <summary>
        /// True for an expansion module of the current generation (product line "TM3").
        /// </summary>
        public static bool IsTM3(CatalogueItem item)
        {
            return item != null && item.Family == ExpansionFamily && item.Line == "TM3";
        }

        public static bool IsCartridge(CatalogueItem item)
        {
            return item != null && item.Family == CartridgeFamily;
        }

        /// <summary>
        /// True for a controller of the compact local offer.
        /// </summary>
        public static bool IsXintuCpu(string reference)
        {
            var item = CatalogueService.Default.GetCatalogueItem(reference);
            return item != null && item.Family == CpuFamily && item.Line == "Local";
        }

        /// <summary>
        /// The firmware version this software ships for a controller reference; null when the
        /// catalogue gives none.
        /// </summary>
        public static Version GetFirmwareVersion(string reference)
        {
            var item = reference == null ? null : CatalogueService.Default.GetCatalogueItem(reference);
            string text;
            Version version;
            return item != null && item.Details != null && item.Details.TryGetValue(DetailFields.FirmwareVersion, out text) && Version.TryParse(text, out version) ? version : null;
        }

        public static int GetSerialLineNumber(this CatalogueItem item)
        {
            return item == null ? 0 : item.SerialLines;
        }

        /// <summary>
        /// Builds the device of a reference at a bus position (0 for the controller) with its I/O
        /// addressed on that position; a cartridge takes the slot number instead.
        /// </summary>
        public static DeviceObject CreateDevice(string reference, int index)
        {
            var item = CatalogueService.Default.GetCatalogueItem(reference);
            if (item == null)
            {
                throw new ArgumentException("Unknown catalogue reference: " + reference, "reference");
            }

            DeviceObject device;
            if (item.Family == CpuFamily)
            {
                var cpu = new CpuDeviceObject { MaxCartridge = item.CartridgeSlots };
                string rtc;
                cpu.TechnicalConfiguration.InternalRtc = item.Details != null && item.Details.TryGetValue(DetailFields.InternalRtc, out rtc) && rtc == "true";
                for (int i = 0; i < item.HighSpeedCounters; i++)
                {
                    cpu.HighSpeedCounters.Add(new HighSpeedCounter { Address = "%HSC" + i, Channel = i });
                    cpu.FastCounters.Add(new FastCounter(i));
                }
                for (int i = 0; i < item.PulseGenerators; i++)
                {
                    cpu.PulseTrainOutputs.Add(new PulseTrainOutput { Address = "%PTO" + i, Channel = i });
                }
                if (item.HasEthernet)
                {
                    cpu.EthernetConfiguration = new EthernetEntity();
                }
                if (item.SerialLines > 1)
                {
                    cpu.AdditionalSerialLineConfiguration = new SerialLineEntity();
                }
                device = cpu;
            }
            else if (item.Family == CartridgeFamily)
            {
                device = new CartridgeObject { Slot = index };
                if (item.SerialLines > 0)
                {
                    device.AdditionalSerialLineConfiguration = new SerialLineEntity();
                }
            }
            else
            {
                device = new ModuleExtensionObject();
            }

            device.Reference = item.Reference;
            device.Name = item.Reference;
            // Cartridge I/O is addressed after the controller's, on the reserved positions 100/200.
            device.Index = item.Family == CartridgeFamily ? index * 100 : index;
            for (int i = 0; i < item.DigitalInputs; i++)
            {
                device.DigitalInputs.Add(new DigitalInput { Channel = i });
            }
            for (int i = 0; i < item.DigitalOutputs; i++)
            {
                device.DigitalOutputs.Add(new DigitalOutput { Channel = i });
            }
            for (int i = 0; i < item.AnalogInputs; i++)
            {
                device.AnalogInputs.Add(new AnalogInput { Channel = i });
            }
            for (int i = 0; i < item.AnalogOutputs; i++)
            {
                device.AnalogOutputs.Add(new AnalogOutput { Channel = i });
            }
            SetAddresses(device, device.Index);
            return device;
        }

        /// <summary>
        /// Gives the I/O of a device the addresses of a bus position: %I1.0, %Q1.0, %IW1.0, %QW1.0...
        /// </summary>
        public static void SetAddresses(DeviceObject device, int index)
        {
            device.Index = index;
            foreach (var input in device.DigitalInputs)
            {
                input.Address = string.Format("%I{0}.{1}", index, input.Channel);
            }
            foreach (var output in device.DigitalOutputs)
            {
                output.Address = string.Format("%Q{0}.{1}", index, output.Channel);
            }
            foreach (var input in device.AnalogInputs)
            {
                input.Address = string.Format("%IW{0}.{1}", index, input.Channel);
            }
            foreach (var output in device.AnalogOutputs)
            {
                output.Address = string.Format("%QW{0}.{1}", index, output.Channel);
            }
        }

        private static bool IsFamily(string reference, string family)
        {
            var item = CatalogueService.Default.GetCatalogueItem(reference);
            return item != null && item.Family == family;
        }
    }
}
