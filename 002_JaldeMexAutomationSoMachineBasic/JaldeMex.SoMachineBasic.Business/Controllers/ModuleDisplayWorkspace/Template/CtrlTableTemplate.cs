using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template
{
    /// <summary>
    /// A control table page; its alarm button is the AlarmSet button.
    /// </summary>
    public class CtrlTableTemplate : EmptyTemplate
    {
        public CtrlTableTemplate()
            : base(TemplateType.TEMPLATE_CONTROL_TABLE)
        {
        }

        protected override ButtonId AlarmButton
        {
            get { return ButtonId.AlarmSet; }
        }
    }
}
