using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Symbols
{
    /// <summary>
    /// A row of the symbol list: an object that holds a symbol, whose symbol and comment are edited
    /// until applied.
    /// </summary>
    public class SymbolListItemViewModel : DataConfigurationViewModelBase<BasePlcObject>
    {
        public SymbolListItemViewModel(BasePlcObject baseObject)
            : base(baseObject)
        {
        }
    }
}
