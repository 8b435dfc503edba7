using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// The configuration of a pulse generator (PLS, PWM, frequency generator). Placed as a block
    /// of the program, its mode is the block's own and only its frequency is edited here.
    /// </summary>
    public class PulseGeneratorViewModel : DataConfigurationViewModelBase<PulseTrainOutput>
    {
        private readonly bool _isProgramBlock;

        public PulseGeneratorViewModel(PulseTrainOutput generator, bool isProgramBlock)
            : base(generator)
        {
            _isProgramBlock = isProgramBlock;
        }

        public PtoTypeEnum Type
        {
            get { return Get("Type", Object.Type); }
            set { Set("Type", value, Object.Type); }
        }

        public bool IsTypeEditable
        {
            get { return !_isProgramBlock; }
        }

        /// <summary>The frequency in Hz of the signal.</summary>
        public int SignalFrequency
        {
            get { return Get("SignalFrequency", Object.Frequency); }
            set { Set("SignalFrequency", value, Object.Frequency); }
        }

        /// <summary>A generator is set up offline only.</summary>
        public override bool IsEditableOnline
        {
            get { return false; }
        }

        protected override string Validate(string propertyName)
        {
            bool needsFrequency = Type != PtoTypeEnum.NotConfigured && Type != PtoTypeEnum.PTO;
            if ((propertyName == "SignalFrequency" || propertyName == string.Empty) && needsFrequency && (SignalFrequency <= 0 || SignalFrequency > PtoViewModel.MaximumFrequency))
            {
                return string.Format("The frequency of {0} must be between 1 and {1} Hz.", Object.Address, PtoViewModel.MaximumFrequency);
            }
            return null;
        }

        protected override void Store()
        {
            base.Store();
            Object.Type = Type;
            Object.Frequency = SignalFrequency;
        }
    }
}
