/*
 * Declares the menu page template as an EmptyTemplate preset to TemplateType.TEMPLATE_MENU, with
 * nothing added.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template
{
    /// <summary>
    /// A menu page.
    /// </summary>
    public class MenuTemplate : EmptyTemplate
    {
        public MenuTemplate()
            : base(TemplateType.TEMPLATE_MENU)
        {
        }
    }
}
