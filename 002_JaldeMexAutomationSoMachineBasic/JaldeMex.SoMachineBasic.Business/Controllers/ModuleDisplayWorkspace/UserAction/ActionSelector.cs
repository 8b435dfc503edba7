using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserAction
{
    /// <summary>
    /// The action chosen for a button and, for a page change, its destination page.
    /// </summary>
    public class ActionSelector
    {
        public ActionType TypeAction { get; set; }

        public string Destination { get; set; }
    }
}
