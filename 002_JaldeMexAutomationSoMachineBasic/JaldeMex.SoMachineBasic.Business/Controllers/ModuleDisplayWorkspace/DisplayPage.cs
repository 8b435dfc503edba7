namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>
    /// A page of the display application.
    /// </summary>
    public class DisplayPage
    {
        public string PageName { get; set; }
    }
}
