using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// Capacities of a controller that the program objects depend on, read from its catalogue
    /// entry.
    /// </summary>
    public class TechnicalConfiguration
    {
        public TechnicalConfiguration()
        {
            GrafcetBitsMax = SoftwareConfiguration.DefaultGrafcetStepCount;
        }

        public int NumberOf1MsTimerBase { get; set; }

        /// <summary>
        /// The controller has a real-time clock of its own.
        /// </summary>
        public bool InternalRtc { get; set; }

        /// <summary>
        /// Number of Grafcet step bits (%X0 to %X(GrafcetBitsMax - 1)).
        /// </summary>
        public int GrafcetBitsMax { get; set; }
    }
}
