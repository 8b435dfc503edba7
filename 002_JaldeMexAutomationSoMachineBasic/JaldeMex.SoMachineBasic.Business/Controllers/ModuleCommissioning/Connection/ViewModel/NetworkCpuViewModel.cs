using System.Net;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel
{
    /// <summary>
    /// A controller found on Ethernet, with the address settings the user can edit.
    /// </summary>
    public class NetworkCpuViewModel : ConnectedCpuViewModel
    {
        public string IpAddress { get; set; }

        public string SubnetMask { get; set; }

        public string Gateway { get; set; }

        /// <summary>
        /// True when the address and mask are IPv4 addresses and the gateway is empty or one too.
        /// </summary>
        public bool IsValid
        {
            get { return IsIpV4(IpAddress) && IsIpV4(SubnetMask) && (string.IsNullOrEmpty(Gateway) || IsIpV4(Gateway)); }
        }

        private static bool IsIpV4(string text)
        {
            IPAddress address;
            return !string.IsNullOrEmpty(text) && text.Split('.').Length == 4 && IPAddress.TryParse(text, out address);
        }
    }
}
