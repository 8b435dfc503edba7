/*
 * Grafcet node contract exposing exactly one input port view model.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port
{
    public interface IGrafcetSingleInputPort
    {
        GrafcetPortViewModel GrafcetInputPortViewModel { get; }
    }
}
