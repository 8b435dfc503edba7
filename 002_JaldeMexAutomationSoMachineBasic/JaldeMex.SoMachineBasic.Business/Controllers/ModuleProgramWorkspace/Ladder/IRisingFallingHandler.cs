namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder
{
    /// <summary>
    /// The service that handles the rising and falling edge contacts of the ladder editor.
    /// </summary>
    public interface IRisingFallingHandler
    {
    }
}
