/*
 * Edits one analog channel, input or output, through a working copy. Load copies the entity's
 * values into fields, the properties edit those fields, and Store writes them back. Type, minimum
 * and maximum exist on both directions; filter and sampling exist only on inputs, and the fallback
 * value only on outputs. IsInput decides which of these Load, Store and CopyFrom touch.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// An analog input or output channel: signal type, scale and (inputs) filter.
    /// </summary>
    public class AnalogChannelViewModel : EntityViewModels.AnalogIOViewModel
    {
        /// <summary>
        /// Working copies of the entity's values. Only the fields that match the channel's
        /// direction are loaded; the others keep their defaults.
        /// </summary>
        private AnalogTypeEnum _type;
        private int _minimum;
        private int _maximum;
        private int _filter;
        private int _sampling;
        private int _fallbackValue;

        public AnalogChannelViewModel(IoObject channel) : base(channel)
        {
            // Fills the fields from the channel before anything binds to them.
            Cancel();
        }

        public bool IsInput
        {
            get { return BaseObject is AnalogInput; }
        }

        public AnalogTypeEnum Type
        {
            get { return _type; }
            set { Set(ref _type, value, "Type"); }
        }

        public int Minimum
        {
            get { return _minimum; }
            set { Set(ref _minimum, value, "Minimum"); }
        }

        public int Maximum
        {
            get { return _maximum; }
            set { Set(ref _maximum, value, "Maximum"); }
        }

        public int Filter
        {
            get { return _filter; }
            set { Set(ref _filter, value, "Filter"); }
        }

        /// <summary>
        /// The unit of the filter (inputs), as its column shows it.
        /// </summary>
        public string FilterUnit
        {
            get { return "x 100 ms"; }
        }

        /// <summary>
        /// The sampling period of an input, in ms.
        /// </summary>
        public int Sampling
        {
            get { return _sampling; }
            set { Set(ref _sampling, value, "Sampling"); }
        }

        /// <summary>
        /// The value an output takes when the controller stops.
        /// </summary>
        public int FallbackValue
        {
            get { return _fallbackValue; }
            set { Set(ref _fallbackValue, value, "FallbackValue"); }
        }

        /// <summary>
        /// A used channel needs a minimum below its maximum; the filter goes from 0 to 100 (x 100 ms).
        /// </summary>
        public override bool IsValid
        {
            // Example: a used type with Minimum 0, Maximum 10000 and Filter 5 is valid; Filter
            // 101, or Minimum equal to Maximum, is not. Outputs never load or copy a filter, so
            // theirs stays 0 unless it is set.
            get { return (Type == AnalogTypeEnum.NotUsed || Minimum < Maximum) && Filter >= 0 && Filter <= 100; }
        }

        public override void CopyFrom(DataObjectViewModel other)
        {
            // The other view model must be an AnalogChannelViewModel, or the cast throws. Type and
            // scale always copy. Filter and sampling copy only from input to input, and the
            // fallback only from output to output, so a paste across directions keeps this
            // channel's own values for those.
            var channel = (AnalogChannelViewModel)other;
            Type = channel.Type;
            Minimum = channel.Minimum;
            Maximum = channel.Maximum;
            if (IsInput && channel.IsInput)
            {
                Filter = channel.Filter;
                Sampling = channel.Sampling;
            }
            else if (!IsInput && !channel.IsInput)
            {
                FallbackValue = channel.FallbackValue;
            }
        }

        protected override void Load()
        {
            var input = BaseObject as AnalogInput;
            // Fields are set directly rather than through Set, so loading raises no change
            // notifications.
            if (input != null)
            {
                _type = input.Type;
                _minimum = input.Minimum;
                _maximum = input.Maximum;
                _filter = input.Filter;
                _sampling = input.Sampling;
                return;
            }
            // Anything that is not an AnalogInput is taken as an AnalogOutput; any other type
            // makes the cast throw.
            var output = (AnalogOutput)BaseObject;
            _type = output.Type;
            _minimum = output.Minimum;
            _maximum = output.Maximum;
            _fallbackValue = output.FallbackValue;
        }

        protected override void Store()
        {
            // Filter and sampling are written only to inputs, and the fallback value only to
            // outputs.
            var input = BaseObject as AnalogInput;
            if (input != null)
            {
                input.Type = Type;
                input.Minimum = Minimum;
                input.Maximum = Maximum;
                input.Filter = Filter;
                input.Sampling = Sampling;
                return;
            }
            var output = (AnalogOutput)BaseObject;
            output.Type = Type;
            output.Minimum = Minimum;
            output.Maximum = Maximum;
            output.FallbackValue = FallbackValue;
        }
    }
}
