namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// The mode of a pulse generator.
    /// </summary>
    public enum PtoTypeEnum
    {
        NotConfigured,
        PLS,
        PWM,
        PTO,
        FREQGEN
    }
}
