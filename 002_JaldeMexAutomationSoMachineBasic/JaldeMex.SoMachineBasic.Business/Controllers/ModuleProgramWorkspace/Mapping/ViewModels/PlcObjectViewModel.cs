using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// A row of the I/O objects, memory bits or system bits: only its symbol and comment are
    /// edited.
    /// </summary>
    public class PlcObjectViewModel : DataConfigurationViewModelBase<BasePlcObject>
    {
        public PlcObjectViewModel(BasePlcObject baseObject)
            : base(baseObject)
        {
        }
    }
}
