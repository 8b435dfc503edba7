namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// Capacities of a controller that the program objects depend on, read from its catalogue
    /// entry.
    /// </summary>
    public class TechnicalConfiguration
    {
        /// <summary>
        /// How many of the first timers (%TM0 upwards) can count with the 1 ms base.
        /// </summary>
        public int NumberOf1MsTimerBase { get; set; }
    }
}
