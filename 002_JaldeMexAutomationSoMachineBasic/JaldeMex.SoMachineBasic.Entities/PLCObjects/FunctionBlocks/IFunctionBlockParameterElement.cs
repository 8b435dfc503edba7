namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    public interface IFunctionBlockParameterElement : IFunctionBlockElement
    {
        string Id { get; }
        bool IsEnumeration { get; }

        AccessRight OnlineAccessRight { get; }

        /// <summary>
        /// The property of the configuration view model that shows the value.
        /// </summary>
        string ValuePropertyName { get; }

        object Value { get; set; }

        /// <summary>
        /// Why the value cannot be taken, or null.
        /// </summary>
        string Check(object value);
    }
}
