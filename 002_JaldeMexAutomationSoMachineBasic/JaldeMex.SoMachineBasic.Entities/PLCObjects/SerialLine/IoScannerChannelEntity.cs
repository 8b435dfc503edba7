namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    /// <summary>
    /// A channel of a scanned device: the registers it reads and writes.
    /// </summary>
    public class IoScannerChannelEntity
    {
        public string Name { get; set; }

        public int ReadOffset { get; set; }

        public int ReadLength { get; set; }

        public int WriteOffset { get; set; }

        public int WriteLength { get; set; }
    }
}
