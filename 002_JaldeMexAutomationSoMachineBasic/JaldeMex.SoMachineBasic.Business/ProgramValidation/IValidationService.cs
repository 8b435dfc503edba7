namespace JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation
{
    /// <summary>
    /// The validation service that the step view models take from the service locator.
    /// </summary>
    public interface IValidationService
    {
    }
}
