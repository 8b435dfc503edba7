namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network
{
    /// <summary>
    /// A word exchanged over Ethernet: %IWM/%QWM (Modbus TCP server registers) or %IWE/%QWE
    /// (EtherNet/IP assemblies). The words the controller receives take their fallback value when
    /// the exchange is lost, unless the CPU behaviour keeps the last value.
    /// </summary>
    public class NetworkWord : BasePlcObject
    {
        public NetworkWord(string prefix, int index)
        {
            Index = index;
            Address = prefix + index;
            IsReceived = prefix.StartsWith("%I");
        }

        public bool IsReceived { get; private set; }

        public int FallbackValue { get; set; }

        public override bool IsObjectByDefault()
        {
            return base.IsObjectByDefault() && FallbackValue == 0;
        }
    }
}
