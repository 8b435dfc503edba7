using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template
{
    /// <summary>
    /// The built-in page of the setup application, owned by the device: it is read-only and is
    /// always the first page.
    /// </summary>
    public class SetupAppPage : DisplayPage
    {
        public const string SetupAppPageName = "D#SetApp";

        public SetupAppPage()
            : base(TemplateType.None, ApplicationOwnerType.DeviceManagementPage)
        {
            PageName = SetupAppPageName;
            IsReadOnly = true;
        }
    }
}
