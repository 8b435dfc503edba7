namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums
{
    /// <summary>
    /// The communication port a message (MSG) function block sends through.
    /// </summary>
    public enum MessagePortEnum
    {
        NONE,
        PORT_SERIAL1,
        PORT_SERIAL2,
        PORT_ETHERNET1
    }
}
