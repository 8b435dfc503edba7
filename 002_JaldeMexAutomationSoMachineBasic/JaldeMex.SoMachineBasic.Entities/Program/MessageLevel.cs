namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// The state of a program element or of a whole tab, from fine to failing.
    /// </summary>
    public enum MessageLevel
    {
        Good,
        Success,
        NoMessage,
        Minimum,
        Low,
        Medium,
        Maximum,
        Critical,
        Warning,
        Error,
        Locked,
        RuntimeError,
        ERRORS,
        ERRORS_DIOCT,
        WARNINGS,
        WARNINGS_DIOCT,

        // The name the program messages view filters the program's errors by.
        SourceCodeError = ERRORS
    }
}
