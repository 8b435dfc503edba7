using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    /// <summary>
    /// A pulse generator of the controller; generator n drives output n.
    /// </summary>
    public class PulseTrainOutput : IoObject
    {
        public PtoTypeEnum Type { get; set; }

        /// <summary>
        /// Frequency in Hz for PLS, PWM and frequency generator modes.
        /// </summary>
        public int Frequency { get; set; }

        /// <summary>
        /// The generator's number among all those of the controller (%PTOn, %FREQGENn).
        /// </summary>
        public int GlobalIndex
        {
            get { return Channel; }
        }
    }
}
