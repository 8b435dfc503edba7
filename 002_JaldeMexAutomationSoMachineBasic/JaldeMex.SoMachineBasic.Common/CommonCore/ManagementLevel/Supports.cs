namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel
{
    /// <summary>
    /// Tells which features a functional level brings: each step of the display editor needs a
    /// higher level than the step before.
    /// </summary>
    public static class Supports
    {
        public static bool SupportsDisplayStep1(this Entities.ManagementLevel level)
        {
            return level >= Entities.ManagementLevel.GlobalLevel;
        }

        public static bool SupportsDisplayStep2(this Entities.ManagementLevel level)
        {
            return level >= Entities.ManagementLevel.DigitalIOLevel;
        }

        public static bool SupportsDisplayStep3(this Entities.ManagementLevel level)
        {
            return level >= Entities.ManagementLevel.AnalogIOLevel;
        }

        /// <summary>
        /// From the digital I/O level, each output keeps its own fallback value even when the
        /// controller maintains the outputs on fallback.
        /// </summary>
        public static bool SupportsFallbackOnMaintain(this Entities.ManagementLevel level)
        {
            return level >= Entities.ManagementLevel.DigitalIOLevel;
        }

        /// <summary>
        /// Loop conditions outside transition rungs need the highest functional level.
        /// </summary>
        public static bool SupportsLoopsConditions(this Entities.ManagementLevel level)
        {
            return level >= Entities.ManagementLevel.AnalogIOLevel;
        }

        /// <summary>
        /// Function block settings can be sent to a connected controller from the digital I/O
        /// level on.
        /// </summary>
        /// <summary>
        /// Grafcet charts need the digital I/O level or higher.
        /// </summary>
        public static bool SupportsGrafcetPous(this Entities.ManagementLevel level)
        {
            return level >= Entities.ManagementLevel.DigitalIOLevel;
        }

        /// <summary>
        /// User functions need the highest functional level.
        /// </summary>
        public static bool SupportsUdfPous(this Entities.ManagementLevel level)
        {
            return level >= Entities.ManagementLevel.AnalogIOLevel;
        }

        /// <summary>
        /// User function blocks need the highest functional level.
        /// </summary>
        public static bool SupportsUdfbPous(this Entities.ManagementLevel level)
        {
            return level >= Entities.ManagementLevel.AnalogIOLevel;
        }

        public static bool SupportsModifConfigFbOnline(this Entities.ManagementLevel level)
        {
            return level >= Entities.ManagementLevel.DigitalIOLevel;
        }
    }
}
