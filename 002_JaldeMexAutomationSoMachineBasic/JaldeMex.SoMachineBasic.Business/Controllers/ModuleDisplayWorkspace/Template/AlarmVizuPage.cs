using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template
{
    /// <summary>
    /// The built-in page that shows the alarms; it keeps its name.
    /// </summary>
    public class AlarmVizuPage : DisplayPage
    {
        public const string AlarmVizuPageName = "D#AlmV";

        public AlarmVizuPage()
            : base(TemplateType.AlarmPage, ApplicationOwnerType.ProgramDisplayPage)
        {
            PageName = AlarmVizuPageName;
            IsReadOnly = true;
        }
    }
}
