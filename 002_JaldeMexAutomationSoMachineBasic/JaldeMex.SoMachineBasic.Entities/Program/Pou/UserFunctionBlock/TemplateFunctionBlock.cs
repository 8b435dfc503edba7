using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock
{
    /// <summary>
    /// An instance of a user function block: the block named by its POU (%NAME), followed by the
    /// number of the instance (%NAME0, %NAME1, ...).
    /// </summary>
    public class TemplateFunctionBlock : BasePlcObject
    {
        public TemplateFunctionBlock(string pouName, int index)
        {
            RootAddress = "%" + pouName;
            Index = index;
            Address = RootAddress + index;
        }

        /// <summary>The address of the block without the instance number.</summary>
        public string RootAddress { get; private set; }
    }
}
