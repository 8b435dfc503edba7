using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// A real-time clock block: only its symbol and comment are edited.
    /// </summary>
    public class RtcViewModel : FbConfigurationViewModelBase
    {
        public RtcViewModel(IFunctionBlock functionBlock)
            : base(functionBlock)
        {
        }
    }
}
