namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning
{
    /// <summary>
    /// Controller of the commissioning module; its sub-controllers hold the work.
    /// </summary>
    public class ModuleCommissioningController : BaseController<IModuleCommissioningView>
    {
    }
}
