/*
 * Hands out a GrafcetPresenter for a Grafcet controller and editor view, with a forceNewInstance
 * flag. It also keeps settable state: the last scale, the last position, the last selected Grafcet
 * POU id and the selected node id.
 */
using System;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    public interface IGrafcetPresenterManager
    {
        GrafcetPresenter GetGrafcetPresenter( GrafcetController controller, IGrafcetEditorView editorView, bool forceNewInstance );
        double LastScaleValue { get; set; }
        Point LastPositionValues { get; set; }
        Guid LastSelectedGrafcetPou { get; set; }
        Guid GrafcetNodeSelectedId { get; set; }
    }
}
