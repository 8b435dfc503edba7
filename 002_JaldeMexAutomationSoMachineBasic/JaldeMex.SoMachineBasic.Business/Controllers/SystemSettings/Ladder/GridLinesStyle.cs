namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder
{
    /// <summary>
    /// How the cell grid of the ladder editor is drawn.
    /// </summary>
    public enum GridLinesStyle
    {
        None,
        Line,
        Dash,
        Dot
    }
}
