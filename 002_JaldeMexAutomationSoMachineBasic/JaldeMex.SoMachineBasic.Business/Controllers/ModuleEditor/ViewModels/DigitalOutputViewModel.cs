/*
 * Edits the fallback value and status alarm of one digital output. The values are held in fields
 * loaded from the DigitalOutput entity and stored back to it.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    public class DigitalOutputViewModel : DataObjectViewModel
    {
        private bool _fallbackValue;
        private bool _statusAlarm;

        public DigitalOutputViewModel(DigitalOutput output) : base(output)
        {
            Cancel();
        }

        public bool FallbackValue
        {
            get { return _fallbackValue; }
            set { Set(ref _fallbackValue, value, "FallbackValue"); }
        }

        public bool StatusAlarm
        {
            get { return _statusAlarm; }
            set { Set(ref _statusAlarm, value, "StatusAlarm"); }
        }

        public override void CopyFrom(DataObjectViewModel other)
        {
            // Pasting copies only the fallback value; StatusAlarm keeps this output's own setting.
            // The other view model must be a DigitalOutputViewModel or the cast throws.
            FallbackValue = ((DigitalOutputViewModel)other).FallbackValue;
        }

        protected override void Load()
        {
            var output = (DigitalOutput)BaseObject;
            // Direct field writes that bypass Set, so loading raises no change notifications.
            _fallbackValue = output.FallbackValue;
            _statusAlarm = output.StatusAlarm;
        }

        protected override void Store()
        {
            var output = (DigitalOutput)BaseObject;
            output.FallbackValue = FallbackValue;
            output.StatusAlarm = StatusAlarm;
        }
    }
}
