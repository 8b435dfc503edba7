using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// The discrete outputs of a device: fallback value and status alarm. Edits cannot be applied
    /// while a field of the view is in error. Only one output can report the alarm state.
    /// </summary>
    public class DiscretOutputController : ChannelListController<DigitalOutputViewModel>
    {
        protected readonly List<object> _objectsInError = new List<object>();

        public DiscretOutputController(DeviceObject source)
            : base(source, source.DigitalOutputs.Select(o => new DigitalOutputViewModel(o)))
        {
        }

        public override bool ApplyAllCommandCanExecute()
        {
            return _objectsInError.Count == 0 && Items.Count(i => i.StatusAlarm) <= 1 && base.ApplyAllCommandCanExecute();
        }
    }
}
