/*
 * Tree item contract exposing a ProgramOrganizationUnits entity, its PouController, and the
 * ProgramTreeItemType, so tree code reaches model and controller together.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    public interface IPouTreeItemViewModel
    {
        ProgramOrganizationUnits Pou { get; }
        PouController PouController { get; }
        ProgramTreeItemType ProgramTreeItemType { get; }
    }
}
