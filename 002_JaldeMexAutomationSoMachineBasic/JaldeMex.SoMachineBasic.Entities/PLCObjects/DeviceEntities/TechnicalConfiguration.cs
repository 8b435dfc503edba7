using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// Technical characteristics of a device that the configuration and the program objects
    /// depend on, read from its catalogue entry.
    /// </summary>
    public class TechnicalConfiguration
    {
        public TechnicalConfiguration()
        {
            PtoIoMappingCollection = new PtoIoMappingCollection();
            GrafcetBitsMax = SoftwareConfiguration.DefaultGrafcetStepCount;
        }

        /// <summary>
        /// Number of Grafcet step bits (%X0 to %X(GrafcetBitsMax - 1)).
        /// </summary>
        public int GrafcetBitsMax { get; set; }

        public PtoIoMappingCollection PtoIoMappingCollection { get; private set; }

        /// <summary>
        /// Whether the device has its own real-time clock.
        /// </summary>
        public bool InternalRtc { get; set; }

        /// <summary>
        /// How many of the first timers (%TM0 upwards) can count with the 1 ms base.
        /// </summary>
        public int NumberOf1MsTimerBase { get; set; }
    }
}
