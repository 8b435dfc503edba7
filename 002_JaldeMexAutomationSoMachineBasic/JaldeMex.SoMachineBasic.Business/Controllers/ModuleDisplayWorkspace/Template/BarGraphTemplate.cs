/*
 * Declares the bar graph page template as an EmptyTemplate preset to
 * TemplateType.TEMPLATE_BAR_GRAPH, with nothing added.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template
{
    /// <summary>
    /// A bar graph page.
    /// </summary>
    public class BarGraphTemplate : EmptyTemplate
    {
        public BarGraphTemplate()
            : base(TemplateType.TEMPLATE_BAR_GRAPH)
        {
        }
    }
}
