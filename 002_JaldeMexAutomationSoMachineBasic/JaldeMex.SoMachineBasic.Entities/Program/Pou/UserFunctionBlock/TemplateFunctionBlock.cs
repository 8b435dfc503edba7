using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock
{
    /// <summary>
    /// A function block declared inside a user function block: the instances of the user block
    /// each get their own copy of it, known in the block's program by its template address.
    /// </summary>
    public class TemplateFunctionBlock : BasePlcObject
    {
        /// <summary>The address the block's program uses for it.</summary>
        public string TemplateAddress { get; set; }

        /// <summary>The kind of block: a user block, or one built on a timer or a counter.</summary>
        public ProgramElementTypes Type { get; set; }

        /// <summary>The block it runs (a timer, a counter or another function block), or null.</summary>
        public BasePlcObject InternalFunctionBlock { get; set; }

        /// <summary>The address of the block without its instance number (%UDFB for %UDFB3): its first instance is this followed by 0.</summary>
        public string RootAddress
        {
            get { return (Address ?? string.Empty).TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9'); }
        }
    }
}
