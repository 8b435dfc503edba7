using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    public class AnalogInput : IoObject
    {
        public AnalogInput()
        {
            Type = AnalogTypeEnum.Voltage0To10V;
            Maximum = 1000;
        }

        public AnalogTypeEnum Type { get; set; }

        public int Minimum { get; set; }

        public int Maximum { get; set; }

        /// <summary>
        /// Filter time constant, in multiples of 100 ms.
        /// </summary>
        public int Filter { get; set; }

        /// <summary>
        /// Sampling period of the input, in ms.
        /// </summary>
        public int Sampling { get; set; }
    }
}
