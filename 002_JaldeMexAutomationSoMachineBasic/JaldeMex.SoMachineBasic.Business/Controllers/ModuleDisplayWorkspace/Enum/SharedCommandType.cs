namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum
{
    /// <summary>
    /// The display editor commands that the page list and the page editor share.
    /// </summary>
    public enum SharedCommandType
    {
        AddPage,
        RemovePage,
        ExportPage,
        ImportPage
    }
}
