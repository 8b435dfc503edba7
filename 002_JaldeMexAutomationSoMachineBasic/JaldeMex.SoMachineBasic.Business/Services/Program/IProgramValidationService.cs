namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Program
{
    /// <summary>
    /// The program check; editors turn it off while they make temporary (preview) changes.
    /// </summary>
    public interface IProgramValidationService
    {
        bool DisableValidation { get; set; }
    }
}
