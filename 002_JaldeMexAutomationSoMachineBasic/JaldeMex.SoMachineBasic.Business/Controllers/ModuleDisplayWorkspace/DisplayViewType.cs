namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>
    /// What the display editor shows: a page, or the parameters of the whole application.
    /// </summary>
    public enum DisplayViewType
    {
        Page,
        Application
    }
}
