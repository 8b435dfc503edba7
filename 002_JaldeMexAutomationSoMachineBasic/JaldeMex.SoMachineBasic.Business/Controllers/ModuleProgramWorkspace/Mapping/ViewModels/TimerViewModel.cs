/*
 * Edits a timer's type, time base, preset, retention and dynamic-preset flag as pending values
 * through the base class's Get and Set, each keyed by property name. Validate checks one property,
 * or all of them when given an empty name, against the preset range, the count of 1 ms timers and
 * the on-delay-only retention rule. Store writes the pending values back to the TimerTM after the
 * base store has run. CopyConfiguration lets one timer's settings be pasted onto another.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// The configuration of a timer %TMi. Only the first timers of the controller (their number
    /// given by its technical configuration) may count in 1 ms.
    /// </summary>
    public class TimerViewModel : DataConfigurationViewModelBase<TimerTM>
    {
        /// <summary>
        /// The number of timers, counted from index 0, that may use the 1 ms base.
        /// </summary>
        private readonly int _numberOf1MsTimerBase;

        public TimerViewModel(TimerTM timer, int numberOf1MsTimerBase)
            : base(timer)
        {
            _numberOf1MsTimerBase = numberOf1MsTimerBase;
        }

        public TimerType Type
        {
            get { return Get("Type", Object.Type); }
            set
            {
                Set("Type", value, Object.Type);
                // Retention availability depends on Type, so bindings are told it changed with
                // every type change.
                OnPropertyChanged("IsRetentiveAvailable");
            }
        }

        public TimerBase Base
        {
            get { return Get("Base", Object.Base); }
            set { Set("Base", value, Object.Base); }
        }

        public int Preset
        {
            get { return Get("Preset", Object.Preset); }
            set { Set("Preset", value, Object.Preset); }
        }

        public bool Retentive
        {
            get { return Get("Retentive", Object.Retentive); }
            set { Set("Retentive", value, Object.Retentive); }
        }

        /// <summary>
        /// <see cref="Retentive"/> under the name the block's configuration form and the online
        /// grid give it.
        /// </summary>
        public bool IsRetentive
        {
            get { return Retentive; }
            set
            {
                // Goes through Retentive, so the value is kept under the name "Retentive"; this
                // setter then also raises the change for "IsRetentive".
                Retentive = value;
                OnPropertyChanged("IsRetentive");
            }
        }

        /// <summary>
        /// The preset is read from the program at run time.
        /// </summary>
        public bool IsDynamicPreset
        {
            get { return Get("IsDynamicPreset", Object.IsDynamicPreset); }
            set { Set("IsDynamicPreset", value, Object.IsDynamicPreset); }
        }

        /// <summary>
        /// Every timer's preset can be given by the program.
        /// </summary>
        public bool IsDynamicPresetAvailable
        {
            get { return true; }
        }

        /// <summary>
        /// Only an on-delay timer keeps its elapsed time.
        /// </summary>
        public bool IsRetentiveAvailable
        {
            get { return Type == TimerType.TON; }
        }

        public bool Is1MsBaseAvailable
        {
            // Index is zero-based: with _numberOf1MsTimerBase = 6, timers with index 0 to 5 pass
            // and the timer with index 6 does not.
            get { return Object.Index < _numberOf1MsTimerBase; }
        }

        public override bool HasCopyableConfiguration
        {
            get { return true; }
        }

        protected override void CopyConfiguration(DataConfigurationViewModelBase<TimerTM> source)
        {
            // The source must be a TimerViewModel; any other type fails the cast.
            var timer = (TimerViewModel)source;
            // Copied through the setters so that every value becomes pending and raises its own
            // change notifications. Type is set first, so IsRetentiveAvailable matches the new
            // type.
            Type = timer.Type;
            Base = timer.Base;
            Preset = timer.Preset;
            Retentive = timer.Retentive;
            IsDynamicPreset = timer.IsDynamicPreset;
        }

        /// <summary>
        /// An empty name checks the whole timer; the rules are tested in order and only the first
        /// failing message is returned.
        /// </summary>
        protected override string Validate(string propertyName)
        {
            if ((propertyName == "Preset" || propertyName == string.Empty) && (Preset < 0 || Preset > TimerTM.MaxPreset))
            {
                return string.Format("The preset of {0} must be between 0 and {1}.", Object.Address, TimerTM.MaxPreset);
            }
            if ((propertyName == "Base" || propertyName == string.Empty) && Base == TimerBase.OneMs && !Is1MsBaseAvailable)
            {
                return string.Format("Only the first {0} timers can use the 1 ms base.", _numberOf1MsTimerBase);
            }
            // Switching Type away from TON does not clear Retentive, so a retentive timer of
            // another type fails this rule until Retentive is cleared.
            if ((propertyName == "Retentive" || propertyName == "IsRetentive" || propertyName == string.Empty) && Retentive && !IsRetentiveAvailable)
            {
                return "Only an on-delay timer can be retentive.";
            }
            return null;
        }

        protected override void Store()
        {
            // The base store runs before the timer's own fields are written.
            base.Store();
            Object.Type = Type;
            Object.Base = Base;
            Object.Preset = Preset;
            Object.Retentive = Retentive;
            Object.IsDynamicPreset = IsDynamicPreset;
        }
    }
}
