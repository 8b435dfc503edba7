namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    /// <summary>
    /// A request the I/O scanner sends to a device when it starts: registers and their value.
    /// </summary>
    public class IoScannerInitRequestEntity
    {
        public int Offset { get; set; }

        public int Length { get; set; }

        public int InitialValue { get; set; }
    }
}
