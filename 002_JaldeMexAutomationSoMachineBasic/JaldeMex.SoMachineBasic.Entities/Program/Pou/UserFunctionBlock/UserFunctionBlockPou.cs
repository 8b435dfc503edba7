using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock
{
    /// <summary>
    /// A user function block: a user function with named Boolean inputs and outputs, whose
    /// instances keep their state between calls.
    /// </summary>
    public class UserFunctionBlockPou : UserFunctionPou
    {
        public UserFunctionBlockPou()
            : base(PouType.UserFunctionBlock)
        {
            Inputs = new ObservableCollection<UserFunctionBlockInput>();
            Outputs = new ObservableCollection<UserFunctionBlockOutput>();
            TemplateFunctionBlocks = new ObservableCollection<TemplateFunctionBlock>();
        }

        public ObservableCollection<UserFunctionBlockInput> Inputs { get; private set; }

        public ObservableCollection<UserFunctionBlockOutput> Outputs { get; private set; }

        /// <summary>The function blocks declared inside the block, copied for each instance.</summary>
        public ObservableCollection<TemplateFunctionBlock> TemplateFunctionBlocks { get; private set; }
    }
}
