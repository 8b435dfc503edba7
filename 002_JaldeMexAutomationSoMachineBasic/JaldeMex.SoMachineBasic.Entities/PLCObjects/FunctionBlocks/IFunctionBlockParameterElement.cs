namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    public interface IFunctionBlockParameterElement : IFunctionBlockElement
    {
        string Id { get; }

        bool IsEnumeration { get; }
    }
}
