using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template
{
    /// <summary>
    /// The choice of the template of a new page: the templates the project's functional level
    /// offers (the XY graph pages need display step 3), the menu chosen first.
    /// </summary>
    public class DisplayTemplateSelectorViewModel
    {
        private static readonly TemplateType[] UserTemplates =
        {
            TemplateType.TEMPLATE_MENU, TemplateType.TEMPLATE_KEYPAD, TemplateType.TEMPLATE_MONITOR, TemplateType.TEMPLATE_BAR_GRAPH,
            TemplateType.TEMPLATE_CONTROL_TABLE, TemplateType.TEMPLATE_REPORT, TemplateType.TEMPLATE_RICHXY_INIT, TemplateType.TEMPLATE_RICHXY_FINISH
        };

        public DisplayTemplateSelectorViewModel()
        {
            var project = SoMachineBasicContext.Instance.CurrentProject;
            bool step3 = project != null && project.ManagementLevel.SupportsDisplayStep3();
            Templates = UserTemplates.Where(t => step3 || (t != TemplateType.TEMPLATE_RICHXY_INIT && t != TemplateType.TEMPLATE_RICHXY_FINISH)).ToList();
            SelectedItem = Templates.First();
        }

        public IList<TemplateType> Templates { get; private set; }

        public TemplateType? SelectedItem { get; set; }
    }
}
