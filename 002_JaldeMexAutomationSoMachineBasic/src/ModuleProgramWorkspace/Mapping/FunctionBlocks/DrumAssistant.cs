using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
    /// <summary>
    /// Assistant of the selected drum of the workspace.
    /// </summary>
    public class DrumAssistant : SelectedObjectAssistant
    {
        public DrumAssistant(Window owner)
            : base(owner)
        {
        }
    }
}
