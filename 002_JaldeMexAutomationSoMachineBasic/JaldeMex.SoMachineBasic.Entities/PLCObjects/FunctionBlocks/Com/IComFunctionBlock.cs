namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com
{
    /// <summary>
    /// A communication block: it exchanges with a remote device over a Link, within a Timeout.
    /// </summary>
    public interface IComFunctionBlock : IFunctionBlock
    {
    }
}
