namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// The view model of the configuration of one program object, edited in an assistant.
    /// </summary>
    public interface IDataConfigurationViewModel
    {
    }
}
