namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction
{
    /// <summary>
    /// The role of an object declared by a user function or function block.
    /// </summary>
    public enum UserFunctionObjectType
    {
        ReturnValue,
        Parameter,
        LocalVariable,
        Input,
        Output
    }
}
