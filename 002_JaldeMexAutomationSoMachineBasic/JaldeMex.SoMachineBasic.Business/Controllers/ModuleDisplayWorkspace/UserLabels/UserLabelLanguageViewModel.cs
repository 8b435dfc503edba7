namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels
{
    /// <summary>
    /// A language of the user labels shown on the display.
    /// </summary>
    public class UserLabelLanguageViewModel
    {
    }
}
