namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet
{
    /// <summary>
    /// The controller of a Grafcet program organization unit.
    /// </summary>
    public class GrafcetController : PouController
    {
    }
}
