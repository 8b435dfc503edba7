namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock
{
    /// <summary>
    /// An output of a user function block, with the name of the compiled object that holds it.
    /// </summary>
    public class UserFunctionBlockOutput
    {
        public string Name { get; set; }

        public string MainCompiledIoName { get; set; }
    }
}
