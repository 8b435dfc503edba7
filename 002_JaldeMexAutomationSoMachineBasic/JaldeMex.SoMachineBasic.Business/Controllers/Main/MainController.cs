namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main
{
    /// <summary>
    /// Controller of the main window.
    /// </summary>
    public class MainController : BaseController<IMainView>
    {
    }
}
