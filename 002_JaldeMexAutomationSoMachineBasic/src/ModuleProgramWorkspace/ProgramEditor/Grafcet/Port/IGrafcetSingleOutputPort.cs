/*
 * Grafcet node contract exposing exactly one output port view model.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port
{
    public interface IGrafcetSingleOutputPort
    {
        GrafcetPortViewModel GrafcetOutputPortViewModel { get; }
    }
}
