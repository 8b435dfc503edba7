/*
 * Edits one high-speed counter's mode and preset as fields loaded from the HighSpeedCounter
 * entity. The inputs the counter occupies come from HardwareErrorManagementService, for its
 * channel and its current mode. On Store, those device inputs are forced to no filter and no
 * latch. Advanced settings live in a separate HscAdvancedViewModel whose dirty state counts toward
 * DeepDirty.
 */
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    public class HscViewModel : DataObjectViewModel
    {
        private HscViewModelTypeEnum _type;
        private int _preset;
        private readonly IEnumerable<DigitalInput> _inputs;

        /// <summary>
        /// A counter of the controller whose digital inputs are given: those it counts on are
        /// set unfiltered and unlatched when it is applied.
        /// </summary>
        public HscViewModel(HighSpeedCounter counter, IEnumerable<DigitalInput> inputs) : base(counter)
        {
            // Assigned before Cancel and kept for Store, which changes the inputs the counter
            // occupies.
            _inputs = inputs;
            // Cancel runs before HscAdvancedViewModel is assigned, so DeepDirty has to cope with
            // it being null.
            Cancel();
            HscAdvancedViewModel = new HscAdvancedViewModel(this);
        }

        /// <summary>
        /// The settings the counter assistant edits.
        /// </summary>
        public HscAdvancedViewModel HscAdvancedViewModel { get; private set; }

        public override bool DeepDirty
        {
            get { return Dirty || (HscAdvancedViewModel != null && HscAdvancedViewModel.DeepDirty); }
        }

        public HscViewModelTypeEnum Type
        {
            get { return _type; }
            set { Set(ref _type, value, "Type"); }
        }

        public int Preset
        {
            get { return _preset; }
            set { Set(ref _preset, value, "Preset"); }
        }

        public IEnumerable<int> UsedInputs
        {
            // Uses the edited Type, not the stored one, so an input conflict shows before Apply.
            get { return HardwareErrorManagementService.HscInputs(BaseObject.Channel, Type); }
        }

        /// <summary>
        /// A counting mode needs a positive preset; the frequency meter has none.
        /// </summary>
        public override bool IsValid
        {
            // Example: a counting mode with Preset 0 is invalid, while FREQMETER with Preset 0 is
            // valid.
            get { return Type == HscViewModelTypeEnum.NotConfigured || Type == HscViewModelTypeEnum.FREQMETER || Preset > 0; }
        }

        public override void CopyFrom(DataObjectViewModel other)
        {
            var counter = (HscViewModel)other;
            Type = counter.Type;
            Preset = counter.Preset;
        }

        protected override void Load()
        {
            var counter = (HighSpeedCounter)BaseObject;
            _type = counter.Type;
            _preset = counter.Preset;
        }

        protected override void Store()
        {
            var counter = (HighSpeedCounter)BaseObject;
            counter.Type = Type;
            counter.Preset = Preset;
            // Writes straight to the DigitalInput entities, not through any DigitalInputViewModel.
            // UsedInputs is recomputed for each input, and this happens after Type has been stored
            // above.
            foreach (var input in _inputs.Where(i => UsedInputs.Contains(i.Channel)))
            {
                input.Filter = InputFilterEnum.NoFilter;
                input.Latch = false;
            }
        }
    }
}
