using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// The discrete inputs of a device: filter, latch and run/stop. Only one input of the
    /// controller can be the run/stop input; inputs used by a high-speed counter are marked.
    /// </summary>
    public class DiscretInputController : ChannelListController<DigitalInputViewModel>
    {
        public DiscretInputController(DeviceObject source)
            : base(source, source.DigitalInputs.Select(i => new DigitalInputViewModel(i)))
        {
            var cpu = source as CpuDeviceObject;
            if (cpu != null)
            {
                var hscInputs = cpu.HighSpeedCounters.SelectMany(h => HardwareErrorManagementService.HscInputs(h.Channel, h.Type)).ToList();
                foreach (var item in Items)
                {
                    item.IsUsedByHsc = hscInputs.Contains(item.BaseObject.Channel);
                }
            }
            foreach (var item in Items)
            {
                item.PropertyChanged += OnInputPropertyChanged;
            }
        }

        /// <summary>
        /// The controller's own inputs have the functional modes (filtering, latch); expansion
        /// inputs do not.
        /// </summary>
        public bool SupportDioFunctionalMode
        {
            get { return Source is CpuDeviceObject; }
        }

        private void OnInputPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var input = (DigitalInputViewModel)sender;
            if (e.PropertyName == "RunStop" && input.RunStop)
            {
                foreach (var other in Items.Where(i => i != input && i.RunStop))
                {
                    other.RunStop = false;
                }
            }
        }
    }
}
