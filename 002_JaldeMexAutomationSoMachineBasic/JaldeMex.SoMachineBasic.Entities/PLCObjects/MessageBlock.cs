namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// A message block %MSGi, sending or receiving on a serial line.
    /// </summary>
    public class MessageBlock : BasePlcObject
    {
        public MessageBlock(int index)
        {
            Index = index;
            Address = "%MSG" + index;
            Port = 1;
        }

        /// <summary>
        /// The serial line the block exchanges on: 1 the controller's first line, 2 the second
        /// line (of the controller or of a cartridge).
        /// </summary>
        public int Port { get; set; }
    }
}
