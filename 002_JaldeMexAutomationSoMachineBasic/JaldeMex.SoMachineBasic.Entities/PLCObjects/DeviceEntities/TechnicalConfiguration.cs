namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// Technical characteristics of a device that the configuration depends on.
    /// </summary>
    public class TechnicalConfiguration
    {
        public TechnicalConfiguration()
        {
            InternalRtc = true;
        }

        /// <summary>
        /// Whether the device has its own real-time clock.
        /// </summary>
        public bool InternalRtc { get; set; }
    }
}
