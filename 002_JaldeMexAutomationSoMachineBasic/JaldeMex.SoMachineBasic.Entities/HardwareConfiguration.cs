using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// The controller of the project and the limits it puts on the program.
    /// </summary>
    public class HardwareConfiguration
    {
        public HardwareConfiguration()
        {
            ControllerReference = string.Empty;
            MinimumMastTaskPeriod = 2;
            MinimumFastTaskPeriod = 1;
            MaximumTaskPeriod = 255;
            Plc = new PlcEntity();
        }

        /// <summary>
        /// The PLC: controller, cartridges, expansion modules and serial line.
        /// </summary>
        public PlcEntity Plc { get; set; }

        public string ControllerReference { get; set; }

        /// <summary>
        /// Shortest period, in ms, of the master task on this controller when it is periodic.
        /// </summary>
        public int MinimumMastTaskPeriod { get; set; }

        /// <summary>
        /// Shortest period, in ms, of the fast task on this controller.
        /// </summary>
        public int MinimumFastTaskPeriod { get; set; }

        /// <summary>
        /// Longest period, in ms, of a periodic task on this controller.
        /// </summary>
        public int MaximumTaskPeriod { get; set; }
    }
}
