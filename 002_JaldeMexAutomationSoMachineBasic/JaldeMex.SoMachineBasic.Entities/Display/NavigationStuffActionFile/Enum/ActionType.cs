namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    /// <summary>
    /// What a button of a display page does when pressed.
    /// </summary>
    public enum ActionType
    {
        None,
        GoToPage,
        SwitchMode,
        ShowAlarms
    }
}
