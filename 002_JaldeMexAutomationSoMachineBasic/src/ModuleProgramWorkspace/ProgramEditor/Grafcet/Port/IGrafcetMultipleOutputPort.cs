/*
 * Grafcet node contract exposing several output ports as an observable collection of port view
 * models.
 */
using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port
{
    public interface IGrafcetMultipleOutputPort
    {
        ObservableCollection<GrafcetPortViewModel> GrafcetOutputPortViewModel { get; }
    }
}
