using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network
{
    /// <summary>
    /// Modbus TCP on the Ethernet port: the server side and the remote servers the I/O scanner polls.
    /// </summary>
    public class ModbusEntity
    {
        public ModbusEntity()
        {
            UnitId = 255;
            InputRegisterCount = 16;
            HoldingRegisterCount = 16;
            RemoteServers = new ObservableCollection<SerialLineIoScannerDeviceEntity>();
        }

        public bool Enabled { get; set; }

        public int UnitId { get; set; }

        /// <summary>
        /// The words %IWM the remote client writes and %QWM it reads, when the server is enabled.
        /// </summary>
        public int InputRegisterCount { get; set; }

        public int HoldingRegisterCount { get; set; }

        public ObservableCollection<SerialLineIoScannerDeviceEntity> RemoteServers { get; private set; }
    }
}
