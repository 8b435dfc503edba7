namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    /// <summary>
    /// A motion block of a pulse train output: it acts on the Axis it is given.
    /// </summary>
    public interface IPtoFunctionBlock : IFunctionBlock
    {
    }
}
