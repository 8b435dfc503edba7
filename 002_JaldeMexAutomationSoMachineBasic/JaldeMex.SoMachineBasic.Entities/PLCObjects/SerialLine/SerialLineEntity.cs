using System.Collections.ObjectModel;
using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    /// <summary>
    /// A serial line: its physical settings, its protocol and, for the I/O scanner, its devices.
    /// </summary>
    public class SerialLineEntity : INotifyPropertyChanged
    {
        private string _modemReference;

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

        /// <summary>
        /// Reference of the modem on the line; empty when none is configured.
        /// </summary>
        public string ModemReference
        {
            get { return _modemReference; }
            set
            {
                _modemReference = value;
                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("ModemReference"));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
