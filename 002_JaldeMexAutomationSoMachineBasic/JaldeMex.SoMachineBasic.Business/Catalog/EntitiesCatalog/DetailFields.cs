namespace JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog
{
    /// <summary>
    /// Names of the catalogue detail fields (attributes of a catalogue item).
    /// </summary>
    public static class DetailFields
    {
        public const string DetailMemoryInternalBitEndRangeConfigure = "memoryBitEnd";
        public const string DetailMemoryInternalWordEndRangeEntity = "memoryWordEnd";

        /// <summary>Number of embedded pulse generators usable as pulse train outputs.</summary>
        public const string PulseChannelsEmbedded = "pto";

        /// <summary>Number of embedded pulse generators usable as frequency generators.</summary>
        public const string FrequencyGeneratorEmbedded = "freqGen";

        /// <summary>Firmware version this software ships for a controller.</summary>
        public const string FirmwareVersion = "firmware";

        /// <summary>"true" when the controller has its own real-time clock.</summary>
        public const string InternalRtc = "rtc";
    }
}
