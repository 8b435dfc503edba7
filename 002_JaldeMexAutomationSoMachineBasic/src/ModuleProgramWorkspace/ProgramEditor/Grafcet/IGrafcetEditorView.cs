/*
 * Grafcet editor view contract joining Grafcet, POU and common view members. It can invalidate a
 * single node and maps view models back to GoXam Link objects: one link for a link view model, or
 * a sequence of links for a node view model.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Link;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet
{
    public interface IGrafcetEditorView : IGrafcetView, IPouView, ICommonView
    {
        void InvalidateNode( GrafcetNodeViewModel node );
        Northwoods.GoXam.Link GetLinkByViewModel( GrafcetLinkViewModel linkViewModel );
        IEnumerable<Northwoods.GoXam.Link> GetLinkByViewModel( GrafcetNodeViewModel nodeViewModel );
    }
}
