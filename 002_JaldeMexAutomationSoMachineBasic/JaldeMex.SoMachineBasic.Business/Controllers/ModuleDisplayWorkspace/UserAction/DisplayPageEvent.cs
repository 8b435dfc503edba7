/*
 * Pairs one button of a page with a new ActionSelector for what pressing it does. IsButtonEvent
 * lets a page's Events list be searched for the entry of a given button.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserAction
{
    /// <summary>
    /// What pressing a button of a page does.
    /// </summary>
    public class DisplayPageEvent
    {
        public DisplayPageEvent(ButtonId button)
        {
            Button = button;
            ActionSelector = new ActionSelector();
        }

        public ButtonId Button { get; private set; }

        public ActionSelector ActionSelector { get; private set; }

        public bool IsButtonEvent(ButtonId button)
        {
            return Button == button;
        }
    }
}
