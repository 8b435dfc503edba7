using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// A timer %TMi: its type, time base and preset (in units of the base).
    /// </summary>
    public class TimerTM : BasePlcObject
    {
        public const int MaxPreset = 32767;

        private string _runtimePreset;
        private string _runtimeV;
        private string _runtimeQ;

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

        /// <summary>The preset read online (%TMi.PRESET), beside the configured Preset; null while none was read.</summary>
        public string RuntimePreset
        {
            get { return _runtimePreset; }
            set
            {
                _runtimePreset = value;
                OnPropertyChanged("RuntimePreset");
            }
        }

        /// <summary>The current value read online (%TMi.V); null while none was read.</summary>
        public string RuntimeV
        {
            get { return _runtimeV; }
            set
            {
                _runtimeV = value;
                OnPropertyChanged("RuntimeV");
            }
        }

        /// <summary>The done bit read online (%TMi.Q); null while none was read.</summary>
        public string RuntimeQ
        {
            get { return _runtimeQ; }
            set
            {
                _runtimeQ = value;
                OnPropertyChanged("RuntimeQ");
            }
        }

        public override bool IsObjectByDefault()
        {
            return base.IsObjectByDefault() && Type == TimerType.TON && Base == TimerBase.OneMinute && Preset == 0 && !Retentive && !IsDynamicPreset;
        }
    }
}
