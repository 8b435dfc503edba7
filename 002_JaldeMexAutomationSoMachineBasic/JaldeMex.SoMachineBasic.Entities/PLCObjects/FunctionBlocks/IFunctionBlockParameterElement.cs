namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    public interface IFunctionBlockParameterElement : IFunctionBlockElement
    {
        string Id { get; }
        bool IsEnumeration { get; }

        AccessRight OnlineAccessRight { get; }

        /// <summary>IN for a parameter the program sets, OUT for one the block gives back.</summary>
        AccessRight OfflineAccessRight { get; }

        /// <summary>True when the controller reports a value of its own while connected.</summary>
        bool IsRuntime { get; }

        /// <summary>The path, from the block, of the value read from the controller.</summary>
        string RuntimeValuePropertyName { get; }

        /// <summary>The value read from the controller, or null when none was read.</summary>
        object RuntimeValue { get; }

        object DefaultValue { get; }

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
