using System;

namespace JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation.Enums
{
    /// <summary>
    /// The check of a contact's or coil's operand against the project's PLC objects.
    /// </summary>
    [Flags]
    public enum DeviceBasedLadderElementValidationStates
    {
        None = 0,
        Valid = 1,
        EmptyDescriptor = 2,
        UnknownObject = 4
    }
}
