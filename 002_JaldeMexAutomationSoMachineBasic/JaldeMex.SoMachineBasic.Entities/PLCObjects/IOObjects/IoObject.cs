namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    /// <summary>
    /// An I/O object of a device: its address, symbol and channel number on the device.
    /// </summary>
    public class IoObject : BasePlcObject
    {
        public int Channel { get; set; }
    }
}
