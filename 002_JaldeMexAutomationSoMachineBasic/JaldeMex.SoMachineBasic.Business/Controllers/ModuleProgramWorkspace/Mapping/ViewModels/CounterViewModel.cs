/*
 * Edits the preset of a counter, checks it against the counter's range and writes it back on
 * Store.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// The configuration of a counter %Ci: its preset.
    /// </summary>
    public class CounterViewModel : DataConfigurationViewModelBase<Counter>
    {
        public CounterViewModel(Counter counter)
            : base(counter)
        {
        }

        public int Preset
        {
            // Get and Set are handed the object's stored preset next to the key; in this class the
            // object itself changes only in Store.
            get { return Get("Preset", Object.Preset); }
            set { Set("Preset", value, Object.Preset); }
        }

        public override bool HasCopyableConfiguration
        {
            get { return true; }
        }

        protected override void CopyConfiguration(DataConfigurationViewModelBase<Counter> source)
        {
            // The source must be a CounterViewModel, or the cast throws.
            Preset = ((CounterViewModel)source).Preset;
        }

        protected override string Validate(string propertyName)
        {
            // An empty property name checks the whole object; a preset of -1, or anything above
            // Counter.MaxPreset, is rejected.
            if ((propertyName == "Preset" || propertyName == string.Empty) && (Preset < 0 || Preset > Counter.MaxPreset))
            {
                return string.Format("The preset of {0} must be between 0 and {1}.", Object.Address, Counter.MaxPreset);
            }
            return null;
        }

        protected override void Store()
        {
            base.Store();
            Object.Preset = Preset;
        }
    }
}
