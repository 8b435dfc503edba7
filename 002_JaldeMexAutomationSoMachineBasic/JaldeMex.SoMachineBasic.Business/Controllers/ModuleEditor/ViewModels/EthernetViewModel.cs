/*
 * Edits the Ethernet port's name, DHCP choice and fixed IP settings as strings loaded from the
 * entity and stored back to it. Validation packs each dotted address into a 32-bit number with
 * TryParse. It then checks host, subnet and gateway with bit masks. With DHCP on, the address
 * strings are not checked at all.
 */
using System.Net;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// The IP settings of the Ethernet port.
    /// </summary>
    public class EthernetViewModel : ConfigurationViewModel
    {
        private string _deviceName;
        private bool _useDhcp;
        private string _ipAddress;
        private string _subnetMask;
        private string _gateway;

        public EthernetViewModel(EthernetEntity source)
        {
            Source = source;
            Load();
        }

        public EthernetEntity Source { get; private set; }

        public string DeviceName
        {
            get { return _deviceName; }
            set { _deviceName = value; OnPropertyChanged("DeviceName"); }
        }

        public bool UseDhcp
        {
            get { return _useDhcp; }
            set { _useDhcp = value; OnPropertyChanged("UseDhcp"); }
        }

        public string IpAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; OnPropertyChanged("IpAddress"); }
        }

        public string SubnetMask
        {
            get { return _subnetMask; }
            set { _subnetMask = value; OnPropertyChanged("SubnetMask"); }
        }

        public string Gateway
        {
            get { return _gateway; }
            set { _gateway = value; OnPropertyChanged("Gateway"); }
        }

        /// <summary>
        /// A fixed address must be a host address of its subnet (neither the network nor the
        /// broadcast address), and the gateway 0.0.0.0 or an address of the same subnet.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                if (UseDhcp)
                {
                    return true;
                }
                uint ip, mask, gateway;
                if (!TryParse(IpAddress, out ip) || !TryParse(SubnetMask, out mask) || !TryParse(Gateway, out gateway))
                {
                    return false;
                }
                uint host = ip & ~mask;
                bool hostOk = mask != 0 && host != 0 && host != ~mask;
                return hostOk && (gateway == 0 || (gateway & mask) == (ip & mask));
            }
        }

        public static bool TryParse(string text, out uint value)
        {
            value = 0;
            IPAddress address;
            // Requiring four dotted parts rejects shorter forms such as "10.1" that
            // IPAddress.TryParse would accept. On any failure value stays 0.
            if (text == null || text.Split('.').Length != 4 || !IPAddress.TryParse(text, out address))
            {
                return false;
            }
            var bytes = address.GetAddressBytes();
            value = (uint)(bytes[0] << 24 | bytes[1] << 16 | bytes[2] << 8 | bytes[3]);
            return true;
        }

        protected override void Load()
        {
            _deviceName = Source.DeviceName;
            _useDhcp = Source.UseDhcp;
            _ipAddress = Source.IpAddress;
            _subnetMask = Source.SubnetMask;
            _gateway = Source.Gateway;
        }

        protected override void Store()
        {
            Source.DeviceName = DeviceName;
            Source.UseDhcp = UseDhcp;
            Source.IpAddress = IpAddress;
            Source.SubnetMask = SubnetMask;
            Source.Gateway = Gateway;
        }
    }
}
