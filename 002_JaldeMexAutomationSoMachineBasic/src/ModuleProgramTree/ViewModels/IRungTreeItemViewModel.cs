/*
 * Tree item contract for a rung. It pairs an IlLadderPou with its IlLadderController and a
 * RungEntity with its RungController, and also gives the ProgramTreeItemType, so model and
 * controller are reachable at both levels.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    public interface IRungTreeItemViewModel
    {
        IlLadderPou IlLadderPou { get; }
        IlLadderController IlLadderPouController { get; }
        RungEntity RungEntity { get; }
        RungController RungController { get; }
        ProgramTreeItemType ProgramTreeItemType { get; }
    }
}
