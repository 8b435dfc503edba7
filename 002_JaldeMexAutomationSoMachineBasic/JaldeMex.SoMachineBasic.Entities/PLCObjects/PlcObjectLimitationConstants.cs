namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// Limits of the number of program objects a controller program can hold.
    /// </summary>
    public static class PlcObjectLimitationConstants
    {
        /// <summary>Subroutines (free POUs) of a program, numbered SR0 to SR63.</summary>
        public const int SubroutineLimitation = 64;
    }
}
