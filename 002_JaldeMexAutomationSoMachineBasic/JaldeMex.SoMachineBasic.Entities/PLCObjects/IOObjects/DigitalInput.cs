using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    public class DigitalInput : DiscretInput
    {
        public DigitalInput()
        {
            Filter = InputFilterEnum.Filter4ms;
        }

        public InputFilterEnum Filter { get; set; }

        /// <summary>
        /// Keeps pulses shorter than the task period.
        /// </summary>
        public bool Latch { get; set; }

        /// <summary>
        /// The input switches the controller between run and stop.
        /// </summary>
        public bool RunStop { get; set; }
    }
}
