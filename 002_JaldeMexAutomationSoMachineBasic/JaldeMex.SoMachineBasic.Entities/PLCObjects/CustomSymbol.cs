namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// A symbol the user declared for an expression with no object of its own; its address is the
    /// expression.
    /// </summary>
    public class CustomSymbol : BasePlcObject
    {
        public CustomSymbol(string expression, string symbol)
        {
            Address = expression;
            Symbol = symbol;
        }
    }
}
