namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    /// <summary>
    /// A remote device that the I/O scanner polls, on a serial line or over Modbus TCP.
    /// </summary>
    public class SerialLineIoScannerDeviceEntity
    {
        private readonly System.Collections.Generic.List<IoScannerChannelEntity> _channels = new System.Collections.Generic.List<IoScannerChannelEntity>();
        private readonly System.Collections.Generic.List<IoScannerInitRequestEntity> _initRequests = new System.Collections.Generic.List<IoScannerInitRequestEntity>();

        /// <summary>
        /// The channels the scanner exchanges with the device.
        /// </summary>
        public System.Collections.Generic.List<IoScannerChannelEntity> Channels
        {
            get { return _channels; }
        }

        /// <summary>
        /// The requests sent to the device when the scanner starts.
        /// </summary>
        public System.Collections.Generic.List<IoScannerInitRequestEntity> InitRequests
        {
            get { return _initRequests; }
        }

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
