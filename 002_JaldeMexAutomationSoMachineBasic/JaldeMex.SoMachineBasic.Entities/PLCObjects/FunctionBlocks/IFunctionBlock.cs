namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// A function block of the program (timer, counter, communication block, ...).
    /// </summary>
    public interface IFunctionBlock
    {
    }
}
