namespace JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog
{
    /// <summary>
    /// A device of the catalogue and what it brings: I/O counts, ports, counters, bus power.
    /// </summary>
    public class CatalogueItem : Device
    {
        public string Reference { get; set; }

        /// <summary>
        /// Cpu, Expansion or Cartridge.
        /// </summary>
        public string Family { get; set; }

        /// <summary>
        /// Product line of a controller ("Local" for the compact local offer).
        /// </summary>
        public string Line { get; set; }

        public string Description { get; set; }

        public int DigitalInputs { get; set; }

        public int DigitalOutputs { get; set; }

        public int AnalogInputs { get; set; }

        public int AnalogOutputs { get; set; }

        public int SerialLines { get; set; }

        public bool HasEthernet { get; set; }

        public int HighSpeedCounters { get; set; }

        public int PulseGenerators { get; set; }

        public int CartridgeSlots { get; set; }

        public int MaxExpansions { get; set; }

        /// <summary>
        /// Current, in mA, the controller supplies to the expansion bus on 5 V and 24 V.
        /// </summary>
        public int Supply5V { get; set; }

        public int Supply24V { get; set; }

        /// <summary>
        /// Current, in mA, the device draws from the expansion bus on 5 V and 24 V.
        /// </summary>
        public int Use5V { get; set; }

        public int Use24V { get; set; }

        /// <summary>
        /// Every field of the item by its catalogue name.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> Details { get; set; }
    }
}
