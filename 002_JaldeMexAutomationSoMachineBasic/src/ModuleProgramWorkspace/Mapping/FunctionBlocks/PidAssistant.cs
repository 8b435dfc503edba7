using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
    /// <summary>
    /// Assistant of the selected PID controller of the workspace.
    /// </summary>
    public class PidAssistant : SelectedObjectAssistant
    {
        public PidAssistant(Window owner)
            : base(owner)
        {
        }
    }
}
