/*
 * Marks a function block element as an input, an output or a parameter.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    public enum KindOfFunctionBlockElement
    {
        Input,
        Output,
        Parameter
    }
}
