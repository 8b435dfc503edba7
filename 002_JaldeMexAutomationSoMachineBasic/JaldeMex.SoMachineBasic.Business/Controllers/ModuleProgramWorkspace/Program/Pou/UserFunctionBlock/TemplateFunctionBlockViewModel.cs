using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunctionBlock
{
    /// <summary>
    /// A row of the template function blocks of a user function block: an instance its program
    /// uses, dragged into the program by its address.
    /// </summary>
    public class TemplateFunctionBlockViewModel
    {
        public TemplateFunctionBlockViewModel(BasePlcObject template)
        {
            Template = template;
        }

        public BasePlcObject Template { get; private set; }

        public string Address
        {
            get { return Template.Address; }
        }
    }
}
