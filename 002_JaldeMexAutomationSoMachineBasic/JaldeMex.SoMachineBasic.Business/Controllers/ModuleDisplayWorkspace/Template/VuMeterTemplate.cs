/*
 * Declares the vu-meter page template as an EmptyTemplate preset to TemplateType.VuMeter, with
 * nothing added.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template
{
    /// <summary>
    /// A vu-meter page.
    /// </summary>
    public class VuMeterTemplate : EmptyTemplate
    {
        public VuMeterTemplate()
            : base(TemplateType.VuMeter)
        {
        }
    }
}
