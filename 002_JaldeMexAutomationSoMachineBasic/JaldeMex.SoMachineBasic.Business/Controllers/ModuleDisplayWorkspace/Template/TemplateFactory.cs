using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;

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
            return new DisplayPage(templateType, ApplicationOwnerType.HMI) { PageName = templateType.ToString() };
        }
    }
}
