namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum
{
    /// <summary>
    /// The buttons of a display page.
    /// </summary>
    public enum ButtonId
    {
        R1,
        R2,
        R3,
        R4,
        AlarmVisu,
        AlarmSet,
        Save,
        Print
    }
}
