namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    /// <summary>
    /// A remote device that the I/O scanner polls, on a serial line or over Modbus TCP.
    /// </summary>
    public class SerialLineIoScannerDeviceEntity
    {
        public int DeviceId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Modbus slave address (serial) or unit id (TCP).
        /// </summary>
        public int SlaveAddress { get; set; }

        /// <summary>
        /// IP address of a Modbus TCP remote server; null on a serial line.
        /// </summary>
        public string IpAddress { get; set; }
    }
}
