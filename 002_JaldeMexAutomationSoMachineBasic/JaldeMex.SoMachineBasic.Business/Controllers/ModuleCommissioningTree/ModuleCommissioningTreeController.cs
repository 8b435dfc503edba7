using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioningTree
{
    /// <summary>
    /// Controller of the commissioning tree; the presenter fills the tree.
    /// </summary>
    public class ModuleCommissioningTreeController : BaseController<ICommonView>
    {
    }
}
