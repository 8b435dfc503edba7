namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    public enum MessageLevel
    {
        ERRORS,
        ERRORS_DIOCT,
        WARNINGS,
        WARNINGS_DIOCT
    }
}
