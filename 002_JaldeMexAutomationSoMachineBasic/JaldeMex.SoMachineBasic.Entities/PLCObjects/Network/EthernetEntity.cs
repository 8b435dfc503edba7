namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network
{
    /// <summary>
    /// The Ethernet port of the controller and the protocols it runs.
    /// </summary>
    public class EthernetEntity
    {
        public EthernetEntity()
        {
            IpAddress = "192.168.0.10";
            SubnetMask = "255.255.255.0";
            Gateway = "0.0.0.0";
            ModbusTcpSlave = new ModbusEntity();
            EthernetIpEntity = new EthernetIpEntity();
        }

        public string DeviceName { get; set; }

        /// <summary>
        /// True when the address comes from a DHCP server, false for a fixed address.
        /// </summary>
        public bool UseDhcp { get; set; }

        public string IpAddress { get; set; }

        public string SubnetMask { get; set; }

        public string Gateway { get; set; }

        public ModbusEntity ModbusTcpSlave { get; set; }

        public EthernetIpEntity EthernetIpEntity { get; set; }
    }
}
