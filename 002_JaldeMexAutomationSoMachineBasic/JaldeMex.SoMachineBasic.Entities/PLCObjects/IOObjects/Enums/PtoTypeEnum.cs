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
        /// <summary>Pulse train output with a time base and a preset number of pulses.</summary>
        PTO97,
        /// <summary>As PTO97, with the pulses on the negative output.</summary>
        NTO97,
        Pls = PLS,
        Pwm = PWM,
        Pto = PTO,
        Pulse = PTO,
        FrequencyGenerator = FREQGEN,
        Frequency = FREQGEN,
        PulseTrain = PLS,
        PULSE = PLS,
        FREQUENCY_GENERATOR = FREQGEN
    }
}
