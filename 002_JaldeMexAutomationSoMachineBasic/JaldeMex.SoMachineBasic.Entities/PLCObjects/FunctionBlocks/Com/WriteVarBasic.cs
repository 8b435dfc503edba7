namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com
{
    /// <summary>
    /// The function block that writes objects of a remote device.
    /// </summary>
    public class WriteVarBasic : BasePlcObject, IFunctionBlock
    {
    }
}
