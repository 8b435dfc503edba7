namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    /// <summary>
    /// The protocol a serial line runs.
    /// </summary>
    public enum Protocol
    {
        None,
        ModbusSerialLineMaster,
        ModbusSerialLineSlave,
        ModbusSerialLineIO,
        Ascii
    }
}
