/*
 * Exposes a message block's Link and Timeout parameters as int properties; the base class reads
 * each value through Get, checks it against its parameter, and writes it back to the block on
 * Store.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// The settings of a message or SMS block: its link and timeout.
    /// </summary>
    public class SendRecvMsgViewModel : FbConfigurationViewModelBase
    {
        public SendRecvMsgViewModel(IFunctionBlock functionBlock)
            : base(functionBlock)
        {
        }

        public int Link
        {
            // The block must have a parameter with this id holding an int, or GetValue throws.
            get { return GetValue<int>("Link"); }
            set { SetValue("Link", value); }
        }

        public int Timeout
        {
            get { return GetValue<int>("Timeout"); }
            set { SetValue("Timeout", value); }
        }
    }
}
