namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder
{
    /// <summary>
    /// An action of the ladder editor that a toolbar button or a keyboard shortcut runs.
    /// </summary>
    public enum LadderAction
    {
        None,
        OpenFunctionBlockMenu,
        OpenXorMenu,
        OpenOthersMenu
    }
}
