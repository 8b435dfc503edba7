using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// The pulse generators of the controller: generator n drives output %Q0.n.
    /// </summary>
    public class PulseTrainOutputController : ChannelListController<PtoViewModel>
    {
        public PulseTrainOutputController(DeviceObject source)
            : base(source, ((CpuDeviceObject)source).PulseTrainOutputs.Select(p => new PtoViewModel(p)))
        {
        }
    }
}
