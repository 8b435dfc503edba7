/*
 * Grafcet node contract exposing several input ports as an observable collection of port view
 * models.
 */
using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port
{
    public interface IGrafcetMultipleInputPort
    {
        ObservableCollection<GrafcetPortViewModel> GrafcetInputPortViewModel { get; }
    }
}
