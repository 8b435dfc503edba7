using System;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels
{
    /// <summary>
    /// The faults of a function block placed in a rung, as flags.
    /// </summary>
    [Flags]
    public enum ValidationState
    {
        Valid = 0,
        EmptyDescriptor = 1,
        UnknownObject = 2,
        /// <summary>A user block instance one of whose I/O variables is not assigned.</summary>
        TemplateFBMissingIoVariable = 4
    }
}
