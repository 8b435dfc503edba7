namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel
{
    /// <summary>
    /// Tells which features a functional level brings: each step of the display editor needs a
    /// higher level than the step before.
    /// </summary>
    public static class Supports
    {
        public static bool SupportsDisplayStep3(Entities.ManagementLevel level)
        {
            return level >= Entities.ManagementLevel.AnalogIOLevel;
        }
    }
}
