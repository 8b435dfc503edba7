using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The properties panes of the program workspace, where the grids of the data objects are.
    /// </summary>
    public interface IProgramDataPropertiesView
    {
        /// <summary>Scrolls to the row of a data object and selects it.</summary>
        void BringItemIntoView(IDataConfigurationViewModel item);
    }
}
