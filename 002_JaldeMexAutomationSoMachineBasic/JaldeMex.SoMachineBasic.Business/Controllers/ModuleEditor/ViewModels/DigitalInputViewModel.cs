/*
 * Edits the filter, latch and run/stop settings of one digital input as a working copy. The copy
 * is loaded from the DigitalInput entity and stored back to it. Filter or latch is rejected on an
 * input that a high-speed counter uses.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    public class DigitalInputViewModel : DataObjectViewModel
    {
        private InputFilterEnum _filter;
        private bool _latch;
        private bool _runStop;

        public DigitalInputViewModel(DigitalInput input) : base(input)
        {
            // Loads the entity's values into the fields before anything binds to them.
            Cancel();
        }

        public InputFilterEnum DIFiltering
        {
            get { return _filter; }
            set { Set(ref _filter, value, "DIFiltering"); }
        }

        public bool DILatch
        {
            get { return _latch; }
            set { Set(ref _latch, value, "DILatch"); }
        }

        public bool RunStop
        {
            get { return _runStop; }
            set { Set(ref _runStop, value, "RunStop"); }
        }

        /// <summary>
        /// A configured high-speed counter counts on this input.
        /// </summary>
        public bool IsUsedByHsc { get; set; }

        /// <summary>
        /// A counter input can be neither latched nor filtered.
        /// </summary>
        public override bool IsValid
        {
            // Example: a counter input with NoFilter and no latch is valid, but turning on latch
            // makes it invalid. Inputs not used by a counter are always valid. The flag is never
            // read from the entity and must be set from outside.
            get { return !IsUsedByHsc || (!DILatch && DIFiltering == InputFilterEnum.NoFilter); }
        }

        public override void CopyFrom(DataObjectViewModel other)
        {
            // Copies filter and latch only; RunStop and the counter flag keep this input's own
            // values.
            var input = (DigitalInputViewModel)other;
            DIFiltering = input.DIFiltering;
            DILatch = input.DILatch;
        }

        protected override void Load()
        {
            var input = (DigitalInput)BaseObject;
            _filter = input.Filter;
            _latch = input.Latch;
            _runStop = input.RunStop;
        }

        protected override void Store()
        {
            var input = (DigitalInput)BaseObject;
            input.Filter = DIFiltering;
            input.Latch = DILatch;
            input.RunStop = RunStop;
        }
    }
}
