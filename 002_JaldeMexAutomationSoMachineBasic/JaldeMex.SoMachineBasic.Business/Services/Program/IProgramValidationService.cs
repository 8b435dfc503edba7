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

        /// <summary>Checks one ladder element against its rung and the project.</summary>
        void ValidateConsistency(Controllers.ModuleProgramWorkspace.Ladder.ViewModels.LadderElementViewModel element, Controllers.ModuleProgramWorkspace.IRungController rung);

        /// <summary>Checks the whole program and lists its messages.</summary>
        void RunMainValidation();
    }
}
