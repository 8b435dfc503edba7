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
        FREQGEN,
        /// <summary>A pulse output driving a transmitter, which may share its outputs with a CW/CCW pair.</summary>
        PtoForTransmitter,
        Pls = PLS,
        Pwm = PWM,
        Pto = PTO,
        FrequencyGenerator = FREQGEN,
        Frequency = FREQGEN,
        PulseTrain = PLS,
        PULSE = PLS,
        FREQUENCY_GENERATOR = FREQGEN
    }
}
