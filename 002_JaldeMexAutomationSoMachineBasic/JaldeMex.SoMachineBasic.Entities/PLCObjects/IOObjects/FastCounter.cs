using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    /// <summary>
    /// A fast counter %FCi on an input of the controller: it counts up or down to its preset, on
    /// one word or on a double word.
    /// </summary>
    public class FastCounter : IoObject
    {
        public const int MaxWordPreset = 65535;

        public FastCounter(int index)
        {
            Index = index;
            Address = "%FC" + index;
        }

        public FastCounterConfigured Configured { get; set; }

        public int Preset { get; set; }

        public bool UseDoubleWord { get; set; }

        public override bool IsObjectByDefault()
        {
            return base.IsObjectByDefault() && Configured == FastCounterConfigured.NotConfigured && Preset == 0 && !UseDoubleWord;
        }
    }
}
