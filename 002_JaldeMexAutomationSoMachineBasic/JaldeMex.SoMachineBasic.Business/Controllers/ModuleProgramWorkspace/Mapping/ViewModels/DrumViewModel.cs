using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// The settings of a drum, edited in the grid or its assistant: the number of steps (1 to 8)
    /// and, for each step, which of the 16 outputs it sets.
    /// </summary>
    public class DrumViewModel : DataConfigurationViewModelBase<Drum>
    {
        public const int OutputCount = 16;

        private DrumAdvancedViewModel _drumAdvancedViewModel;

        public DrumViewModel(Drum drum)
            : base(drum)
        {
        }

        public int NumberOfSteps
        {
            get { return Get("NumberOfSteps", Object.NumberOfSteps); }
            set { Set("NumberOfSteps", value, Object.NumberOfSteps); }
        }

        /// <summary>
        /// The steps and outputs, as the assistant and the online form edit them.
        /// </summary>
        public DrumAdvancedViewModel DrumAdvancedViewModel
        {
            get { return _drumAdvancedViewModel ?? (_drumAdvancedViewModel = new DrumAdvancedViewModel(this)); }
        }

        public ushort GetStepMask(int step)
        {
            return Get("Step" + step, Object.StepMasks[step]);
        }

        public bool IsStepOutputSet(int step, int output)
        {
            return (GetStepMask(step) & (1 << output)) != 0;
        }

        /// <summary>
        /// Sets or clears one output of one step (both counted from 0).
        /// </summary>
        public void SetStepOutput(int step, int output, bool on)
        {
            var mask = GetStepMask(step);
            mask = (ushort)(on ? mask | (1 << output) : mask & ~(1 << output));
            Set("Step" + step, mask, Object.StepMasks[step]);
        }

        public override bool HasCopyableConfiguration
        {
            get { return true; }
        }

        protected override void CopyConfiguration(DataConfigurationViewModelBase<Drum> source)
        {
            var drum = (DrumViewModel)source;
            NumberOfSteps = drum.NumberOfSteps;
            for (int step = 0; step < Drum.MaxSteps; step++)
            {
                Set("Step" + step, drum.GetStepMask(step), Object.StepMasks[step]);
            }
        }

        protected override string Validate(string propertyName)
        {
            if ((propertyName == string.Empty || propertyName == "NumberOfSteps") && (NumberOfSteps < 1 || NumberOfSteps > Drum.MaxSteps))
            {
                return string.Format("A drum has 1 to {0} steps.", Drum.MaxSteps);
            }
            return null;
        }

        protected override void Store()
        {
            base.Store();
            Object.NumberOfSteps = NumberOfSteps;
            for (int step = 0; step < Drum.MaxSteps; step++)
            {
                Object.StepMasks[step] = GetStepMask(step);
            }
        }
    }
}
