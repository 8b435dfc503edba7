/*
 * Exposes the read and write ranges of the write-then-read communication block as integer
 * settings, each kept by the base class under its own property name. The read side and the write
 * side each have three settings: the first object, a quantity and a data index. No checks or
 * defaults are applied here; every getter and setter passes straight through to GetValue and
 * SetValue.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// The configuration of the write-then-read communication block.
    /// </summary>
    public class WriteReadVarBasicViewModel : ComViewModelBase
    {
        public WriteReadVarBasicViewModel(IFunctionBlock functionBlock)
            : base(functionBlock)
        {
        }

        public int FirstReadObj
        {
            get { return GetValue<int>("FirstReadObj"); }
            set { SetValue("FirstReadObj", value); }
        }

        public int QuantityToRead
        {
            get { return GetValue<int>("QuantityToRead"); }
            set { SetValue("QuantityToRead", value); }
        }

        public int IndexDataToRead
        {
            get { return GetValue<int>("IndexDataToRead"); }
            set { SetValue("IndexDataToRead", value); }
        }

        public int FirstWriteObj
        {
            get { return GetValue<int>("FirstWriteObj"); }
            set { SetValue("FirstWriteObj", value); }
        }

        public int QuantityToWrite
        {
            get { return GetValue<int>("QuantityToWrite"); }
            set { SetValue("QuantityToWrite", value); }
        }

        public int IndexDataToWrite
        {
            get { return GetValue<int>("IndexDataToWrite"); }
            set { SetValue("IndexDataToWrite", value); }
        }
    }
}
