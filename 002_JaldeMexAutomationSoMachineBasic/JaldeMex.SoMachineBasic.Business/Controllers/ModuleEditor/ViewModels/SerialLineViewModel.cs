/*
 * Edits the settings of a serial line. Load copies the baud rate, parity, data bits, stop bits,
 * address and protocol into fields, Store writes them back, and IsValid checks them. The
 * constructor loads first and then applies the requested protocol only when it is not None and
 * differs from the loaded one. Because Load is virtual and called from the constructor, a
 * subclass's override runs before the subclass constructor body.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// The settings of a serial line: physical settings, protocol and slave address.
    /// </summary>
    public class SerialLineViewModel : ConfigurationViewModel
    {
        /// <summary>
        /// IsValid accepts a baud rate only if it appears in this list.
        /// </summary>
        public static readonly int[] BaudRates = { 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 };
        private int _baudRate;
        private string _parity;
        private int _dataBits;
        private int _stopBits;
        private int _address;
        private Protocol _protocol;

        public SerialLineViewModel(SerialLineEntity serialLineEntity, Protocol protocol)
        {
            SerialLineEntity = serialLineEntity;
            Load();
            // For example, a line loaded as ModbusSerialLineSlave and asked for ModbusSerialLineIO
            // goes through the setter, which raises a notification. Asking for None keeps whatever
            // was loaded.
            if (protocol != Protocol.None && protocol != _protocol)
            {
                Protocol = protocol;
            }
        }

        public SerialLineEntity SerialLineEntity { get; private set; }

        public int BaudRate
        {
            get { return _baudRate; }
            set { _baudRate = value; OnPropertyChanged("BaudRate"); }
        }

        public string Parity
        {
            get { return _parity; }
            set { _parity = value; OnPropertyChanged("Parity"); }
        }

        public int DataBits
        {
            get { return _dataBits; }
            set { _dataBits = value; OnPropertyChanged("DataBits"); }
        }

        public int StopBits
        {
            get { return _stopBits; }
            set { _stopBits = value; OnPropertyChanged("StopBits"); }
        }

        public int Address
        {
            get { return _address; }
            set { _address = value; OnPropertyChanged("Address"); }
        }

        public Protocol Protocol
        {
            get { return _protocol; }
            set { _protocol = value; OnPropertyChanged("Protocol"); }
        }

        /// <summary>
        /// A standard baud rate, 7 or 8 data bits, 1 or 2 stop bits, and a slave address from 1 to 247.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                // Parity is not checked. The address is checked only for ModbusSerialLineSlave.
                // For example, 9600 baud, 8 data bits, 1 stop bit and address 0 is invalid as a
                // slave but valid under any other protocol.
                return BaudRates.Contains(BaudRate) && (DataBits == 7 || DataBits == 8) && (StopBits == 1 || StopBits == 2)
                    && (Protocol != Protocol.ModbusSerialLineSlave || (Address >= 1 && Address <= 247));
            }
        }

        protected override void Load()
        {
            // The fields are set directly, so loading raises no change notifications.
            _baudRate = SerialLineEntity.BaudRate;
            _parity = SerialLineEntity.Parity;
            _dataBits = SerialLineEntity.DataBits;
            _stopBits = SerialLineEntity.StopBits;
            _address = SerialLineEntity.Address;
            _protocol = SerialLineEntity.Protocol;
        }

        protected override void Store()
        {
            SerialLineEntity.BaudRate = BaudRate;
            SerialLineEntity.Parity = Parity;
            SerialLineEntity.DataBits = DataBits;
            SerialLineEntity.StopBits = StopBits;
            SerialLineEntity.Address = Address;
            SerialLineEntity.Protocol = Protocol;
        }
    }
}
