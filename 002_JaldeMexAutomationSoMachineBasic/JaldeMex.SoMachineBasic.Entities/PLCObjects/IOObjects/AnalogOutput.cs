/*
 * Describes an analog output by signal type, minimum, maximum and fallback value; a new one starts
 * as Voltage0To10V with the range 0 to 1000.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    public class AnalogOutput : IoObject
    {
        public AnalogOutput()
        {
            Type = AnalogTypeEnum.Voltage0To10V;
            Maximum = 1000;
        }

        public AnalogTypeEnum Type { get; set; }

        public int Minimum { get; set; }

        public int Maximum { get; set; }

        public int FallbackValue { get; set; }
    }
}
