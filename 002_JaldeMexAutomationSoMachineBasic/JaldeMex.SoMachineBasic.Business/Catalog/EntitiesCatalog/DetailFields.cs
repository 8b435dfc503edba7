namespace JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog
{
    /// <summary>
    /// Names of the catalogue detail fields (attributes of a catalogue item).
    /// </summary>
    public static class DetailFields
    {
        public const string DetailMemoryInternalBitEndRangeConfigure = "memoryBitEnd";
        public const string DetailMemoryInternalWordEndRangeEntity = "memoryWordEnd";
    }
}
