namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// The mode of a high-speed counter.
    /// </summary>
    public enum HscViewModelTypeEnum
    {
        NotConfigured,
        SINGLE,
        SINGLE_TYPE2,
        DUAL_PHASE,
        FREQMETER,
        FrequencyMeter = FREQMETER
    }
}
