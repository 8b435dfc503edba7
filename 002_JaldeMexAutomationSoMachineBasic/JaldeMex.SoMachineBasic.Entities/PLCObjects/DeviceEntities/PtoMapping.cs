using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// How a pulse output of the controller maps to its physical outputs: a pulse generator
    /// shares its outputs with another one (SharedIndex), whose outputs it takes in CW/CCW mode.
    /// </summary>
    public class PtoMapping
    {
        public PtoTypeEnum Type { get; set; }

        public int Index { get; set; }

        public int SharedIndex { get; set; }

        /// <summary>
        /// The outputs used in CW/CCW mode (null when the output has no CW/CCW mode).
        /// </summary>
        public string CwCcwFirstOutputMapping { get; set; }

        public string CwCcwSecondOutputMapping { get; set; }
    }
}
