using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// The technical limits of a CPU.
    /// </summary>
    public class TechnicalConfiguration
    {
        public TechnicalConfiguration()
        {
            GrafcetBitsMax = SoftwareConfiguration.DefaultGrafcetStepCount;
        }

        /// <summary>
        /// Number of Grafcet step bits (%X0 to %X(GrafcetBitsMax - 1)).
        /// </summary>
        public int GrafcetBitsMax { get; set; }
    }
}
