using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Helpers
{
    /// <summary>
    /// Where the I/O scanner of a project runs.
    /// </summary>
    public static class IoScannerHelper
    {
        /// <summary>The index given to the controller's serial line.</summary>
        public const int SerialLineIndex = 300;

        /// <summary>The index given to the controller's Ethernet port.</summary>
        public const int EthernetIndex = 0;

        /// <summary>
        /// The port that scans the I/O: the serial line when one of the controller's serial lines
        /// runs the Modbus serial I/O scanner, else the Ethernet port.
        /// </summary>
        public static int GetIoScannerDeviceIndex(ProjectDescriptor project)
        {
            var plc = project == null || project.HardwareConfiguration == null ? null : project.HardwareConfiguration.Plc;
            if (plc == null)
            {
                return EthernetIndex;
            }
            var additional = plc.Cpu == null ? null : plc.Cpu.AdditionalSerialLineConfiguration;
            bool serial = (plc.SerialLineConfiguration != null && plc.SerialLineConfiguration.Protocol == Protocol.ModbusSerialLineIO)
                || (additional != null && additional.Protocol == Protocol.ModbusSerialLineIO);
            return serial ? SerialLineIndex : EthernetIndex;
        }
    }
}
