namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com
{
    /// <summary>
    /// The function block that reads objects of a remote device.
    /// </summary>
    public class ReadVarBasic : BasePlcObject, IFunctionBlock
    {
    }
}
