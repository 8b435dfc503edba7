/*
 * Declares the monitor page template as an EmptyTemplate preset to TemplateType.TEMPLATE_MONITOR,
 * with nothing added.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template
{
    /// <summary>
    /// A monitor page.
    /// </summary>
    public class MonitorTemplate : EmptyTemplate
    {
        public MonitorTemplate()
            : base(TemplateType.TEMPLATE_MONITOR)
        {
        }
    }
}
