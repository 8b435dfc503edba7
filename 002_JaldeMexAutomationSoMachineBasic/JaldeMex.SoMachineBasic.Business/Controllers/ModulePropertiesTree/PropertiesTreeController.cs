using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModulePropertiesTree
{
    /// <summary>
    /// Controller of the project properties tree; the presenter fills the tree.
    /// </summary>
    public class PropertiesTreeController : BaseController<ICommonView>
    {
    }
}
