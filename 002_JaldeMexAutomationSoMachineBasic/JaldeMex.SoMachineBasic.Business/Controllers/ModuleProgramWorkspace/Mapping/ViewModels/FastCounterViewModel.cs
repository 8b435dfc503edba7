/*
 * Edits whether a fast counter is configured, its preset and whether it uses a double word. The
 * preset is checked against the chosen word size, and Store writes all three to the counter.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// The configuration of a fast counter %FCi. Its preset and word size apply only once it is
    /// configured, and a counter the program uses keeps counting (it cannot be unconfigured).
    /// </summary>
    public class FastCounterViewModel : DataConfigurationViewModelBase<FastCounter>
    {
        public FastCounterViewModel(FastCounter fastCounter)
            : base(fastCounter)
        {
        }

        public FastCounterConfigured Configured
        {
            get { return Get("Configured", Object.Configured); }
            set
            {
                Set("Configured", value, Object.Configured);
                // IsConfigured is derived from Configured, so its change is raised here as well.
                OnPropertyChanged("IsConfigured");
            }
        }

        public int Preset
        {
            get { return Get("Preset", Object.Preset); }
            set { Set("Preset", value, Object.Preset); }
        }

        public bool UseDoubleWord
        {
            get { return Get("UseDoubleWord", Object.UseDoubleWord); }
            set
            {
                Set("UseDoubleWord", value, Object.UseDoubleWord);
                // The preset's upper limit depends on the word size, so Preset is raised again to
                // rerun its check.
                OnPropertyChanged("Preset");
            }
        }

        public bool IsConfigured
        {
            get { return Configured != FastCounterConfigured.NotConfigured; }
        }

        public bool IsConfiguredEnabled
        {
            // Reads the stored counter, not the edited value: the choice stays open while the
            // saved counter is unconfigured or has no usages.
            get { return Object.Configured == FastCounterConfigured.NotConfigured || Object.Usages.Count == 0; }
        }

        protected override string Validate(string propertyName)
        {
            // Example: with UseDoubleWord false, a preset above FastCounter.MaxWordPreset fails;
            // with it true, any non-negative int passes. The preset of an unconfigured counter is
            // not checked at all.
            int max = UseDoubleWord ? int.MaxValue : FastCounter.MaxWordPreset;
            if ((propertyName == "Preset" || propertyName == string.Empty) && IsConfigured && (Preset < 0 || Preset > max))
            {
                return string.Format("The preset of {0} must be between 0 and {1}.", Object.Address, max);
            }
            return null;
        }

        protected override void Store()
        {
            base.Store();
            Object.Configured = Configured;
            Object.Preset = Preset;
            Object.UseDoubleWord = UseDoubleWord;
        }
    }
}
