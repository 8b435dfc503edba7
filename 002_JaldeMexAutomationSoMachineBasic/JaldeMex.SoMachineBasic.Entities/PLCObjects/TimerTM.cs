using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// A timer %TMi: its type, time base and preset (in units of the base).
    /// </summary>
    public class TimerTM : BasePlcObject
    {
        public const int MaxPreset = 32767;

        public TimerTM(int index)
        {
            Index = index;
            Address = "%TM" + index;
            Type = TimerType.TON;
            Base = TimerBase.OneMinute;
        }

        public TimerType Type { get; set; }

        public TimerBase Base { get; set; }

        public int Preset { get; set; }

        public bool Retentive { get; set; }

        /// <summary>The preset is read from the program at run time rather than fixed here.</summary>
        public bool IsDynamicPreset { get; set; }

        public override bool IsObjectByDefault()
        {
            return base.IsObjectByDefault() && Type == TimerType.TON && Base == TimerBase.OneMinute && Preset == 0 && !Retentive && !IsDynamicPreset;
        }
    }
}
