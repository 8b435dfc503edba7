namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou
{
    /// <summary>
    /// The controller of one program organization unit open in the editors.
    /// </summary>
    public abstract class PouController
    {
    }
}
