using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    /// <summary>
    /// A serial line: its physical settings, its protocol and, for the I/O scanner, its devices.
    /// </summary>
    public class SerialLineEntity
    {
        public SerialLineEntity()
        {
            BaudRate = 19200;
            Parity = "Even";
            DataBits = 8;
            StopBits = 1;
            Address = 1;
            Protocol = Protocol.ModbusSerialLineSlave;
            Devices = new ObservableCollection<SerialLineIoScannerDeviceEntity>();
        }

        public int BaudRate { get; set; }

        public string Parity { get; set; }

        public int DataBits { get; set; }

        public int StopBits { get; set; }

        /// <summary>
        /// Modbus address of the controller on the line, when it is a slave.
        /// </summary>
        public int Address { get; set; }

        public Protocol Protocol { get; set; }

        /// <summary>
        /// The devices the I/O scanner polls on this line.
        /// </summary>
        public ObservableCollection<SerialLineIoScannerDeviceEntity> Devices { get; private set; }
    }
}
