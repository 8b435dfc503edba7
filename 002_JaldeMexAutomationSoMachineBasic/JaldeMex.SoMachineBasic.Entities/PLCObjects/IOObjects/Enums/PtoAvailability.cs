namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// Whether a pulse output can be configured, and what prevents it.
    /// </summary>
    public enum PtoAvailability
    {
        Available,
        NotconfigurableBecauseOfCwCcw,
        NotConfigurableBecauseHsc1IsFrequencyMeter,
        NotConfigurableBecauseHsc3IsConfigured
    }
}
