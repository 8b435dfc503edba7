/*
 * Builds the counter list of a controller device, one HscViewModel per counter, each given the
 * device's digital inputs. Apply All is refused while two counters use the same input.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// The high-speed counters of the controller. Two counters cannot count on the same input.
    /// </summary>
    public class HighSpeedCounterController : ChannelListController<HscViewModel>
    {
        /// <summary>
        /// The source must be a CpuDeviceObject; any other device makes the cast throw.
        /// </summary>
        public HighSpeedCounterController(DeviceObject source)
            : base(source, ((CpuDeviceObject)source).HighSpeedCounters.Select(h => new HscViewModel(h, source.DigitalInputs)))
        {
        }

        public bool HasInputConflict
        {
            get
            {
                // Example: counters on inputs {0,1} and {1,2} give four entries but three distinct
                // ones, so there is a conflict.
                var inputs = Items.SelectMany(i => i.UsedInputs).ToList();
                return inputs.Count != inputs.Distinct().Count();
            }
        }

        public override bool ApplyAllCommandCanExecute()
        {
            return !HasInputConflict && base.ApplyAllCommandCanExecute();
        }
    }
}
