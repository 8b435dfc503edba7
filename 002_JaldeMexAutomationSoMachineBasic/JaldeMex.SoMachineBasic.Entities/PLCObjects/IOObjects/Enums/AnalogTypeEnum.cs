namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// The signal an analog channel reads or writes.
    /// </summary>
    public enum AnalogTypeEnum
    {
        NotUsed,
        Voltage0To10V,
        VoltageMinus10To10V,
        Current0To20mA,
        Current4To20mA
    }
}
