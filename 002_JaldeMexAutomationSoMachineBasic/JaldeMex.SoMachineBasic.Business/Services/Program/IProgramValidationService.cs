namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Program
{
    /// <summary>
    /// The program check; editors turn it off while they make temporary (preview) changes.
    /// </summary>
    public interface IProgramValidationService
    {
        bool DisableValidation { get; set; }

        /// <summary>
        /// Checks the program again against the configuration (its I/O addresses may have changed).
        /// </summary>
        void UpdateProgramValidation();
    }
}
