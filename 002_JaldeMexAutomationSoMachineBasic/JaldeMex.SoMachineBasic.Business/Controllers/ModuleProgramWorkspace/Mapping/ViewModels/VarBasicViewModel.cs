using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// The configuration of a read or write communication block: Quantity objects from FirstObj,
    /// exchanged with the words from %MW IndexData.
    /// </summary>
    public class VarBasicViewModel : ComViewModelBase
    {
        public VarBasicViewModel(IFunctionBlock functionBlock)
            : base(functionBlock)
        {
        }

        public int FirstObj
        {
            get { return GetValue<int>("FirstObj"); }
            set { SetValue("FirstObj", value); }
        }

        public int Quantity
        {
            get { return GetValue<int>("Quantity"); }
            set { SetValue("Quantity", value); }
        }

        public int IndexData
        {
            get { return GetValue<int>("IndexData"); }
            set { SetValue("IndexData", value); }
        }
    }
}
