/*
 * Edits a pulse train output object. Load copies the type and frequency from the object, Store
 * writes them back, and CopyFrom takes them from another PtoViewModel. The constructor calls
 * Cancel from the base class before any editing starts. IsValid checks the frequency range only
 * for the types that need one.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    public class PtoViewModel : DataObjectViewModel
    {
        /// <summary>
        /// The upper bound for Frequency, checked in IsValid. The summary on IsValid gives the unit
        /// as Hz, so this is 100 kHz.
        /// </summary>
        public const int MaximumFrequency = 100000;
        private PtoTypeEnum _type;
        private int _frequency;

        public PtoViewModel(PulseTrainOutput generator) : base(generator)
        {
            Cancel();
        }

        public PtoTypeEnum Type
        {
            get { return _type; }
            set { Set(ref _type, value, "Type"); }
        }

        public int Frequency
        {
            get { return _frequency; }
            set { Set(ref _frequency, value, "Frequency"); }
        }

        /// <summary>
        /// PLS, PWM and the frequency generator need a frequency from 1 Hz to 100 kHz; a PTO sets
        /// its own from the motion commands.
        /// </summary>
        public override bool IsValid
        {
            // NotConfigured and PTO pass with any frequency. For any other type, a frequency of 0
            // fails, 100000 passes, and 100001 fails.
            get { return Type == PtoTypeEnum.NotConfigured || Type == PtoTypeEnum.PTO || (Frequency > 0 && Frequency <= MaximumFrequency); }
        }

        public override void CopyFrom(DataObjectViewModel other)
        {
            // The cast throws InvalidCastException if other is not a PtoViewModel. The values go
            // through the setters, so change notifications are raised.
            var generator = (PtoViewModel)other;
            Type = generator.Type;
            Frequency = generator.Frequency;
        }

        protected override void Load()
        {
            var generator = (PulseTrainOutput)BaseObject;
            // The fields are set directly, so loading raises no change notifications.
            _type = generator.Type;
            _frequency = generator.Frequency;
        }

        protected override void Store()
        {
            var generator = (PulseTrainOutput)BaseObject;
            generator.Type = Type;
            generator.Frequency = Frequency;
        }
    }
}
