using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template
{
    /// <summary>
    /// Makes a new HMI page from a template; its name is the template's until the page list
    /// gives it a unique one.
    /// </summary>
    public static class TemplateFactory
    {
        public static DisplayPage CreateTemplate(TemplateType templateType)
        {
            DisplayPage page;
            switch (templateType)
            {
                case TemplateType.TEMPLATE_MENU: page = new MenuTemplate(); break;
                case TemplateType.TEMPLATE_MONITOR: page = new MonitorTemplate(); break;
                case TemplateType.TEMPLATE_BAR_GRAPH: page = new BarGraphTemplate(); break;
                case TemplateType.VuMeter: page = new VuMeterTemplate(); break;
                case TemplateType.TEMPLATE_CONTROL_TABLE: page = new CtrlTableTemplate(); break;
                default: page = new EmptyTemplate(templateType); break;
            }
            // The template's first name: ToString may give an alias (Monitor for TEMPLATE_MONITOR).
            page.PageName = StringEnum.FirstName(templateType);
            return page;
        }
    }
}
