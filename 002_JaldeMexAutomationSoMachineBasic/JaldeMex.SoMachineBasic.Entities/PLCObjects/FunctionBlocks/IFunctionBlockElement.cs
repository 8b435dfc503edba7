namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// An input, output or parameter of a function block, as the editors show it.
    /// </summary>
    public interface IFunctionBlockElement
    {
        string VisibleName { get; }

        KindOfFunctionBlockElement KindOf { get; }

        /// <summary>The configured value of the element.</summary>
        object Value { get; }
    }
}
