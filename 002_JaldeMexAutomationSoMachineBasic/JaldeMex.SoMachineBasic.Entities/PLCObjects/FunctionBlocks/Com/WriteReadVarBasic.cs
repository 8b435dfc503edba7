namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com
{
    /// <summary>
    /// The function block that writes then reads objects of a remote device.
    /// </summary>
    public class WriteReadVarBasic : BasePlcObject, IFunctionBlock
    {
    }
}
