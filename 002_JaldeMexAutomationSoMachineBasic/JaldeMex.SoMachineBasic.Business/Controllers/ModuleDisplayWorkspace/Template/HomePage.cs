using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template
{
    /// <summary>
    /// The home page of the operating application; before display step 2 the setup application
    /// was reached through the home page name below.
    /// </summary>
    public class HomePage : EmptyTemplate
    {
        public const string SetupAppPageName = "Setup";

        public HomePage()
            : base(TemplateType.MenuPage, ApplicationOwnerType.OperatingApplication)
        {
            PageName = "Home";
        }
    }
}
