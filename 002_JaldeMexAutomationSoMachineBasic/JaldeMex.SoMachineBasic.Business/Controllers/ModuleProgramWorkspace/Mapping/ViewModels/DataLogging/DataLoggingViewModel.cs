using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.DataLogging;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.DataLogging
{
    /// <summary>
    /// A row of the data logging grid: the block's settings; its recorded objects are edited in
    /// the assistant.
    /// </summary>
    public class DataLoggingViewModel : FbConfigurationViewModelBase
    {
        private DataLoggingAdvancedViewModel _dataLoggingAdvancedViewModel;

        public DataLoggingViewModel(IFunctionBlock functionBlock)
            : base(functionBlock)
        {
        }

        public int MaxRecords
        {
            get { return GetValue<int>("MaxRecords"); }
            set { SetValue("MaxRecords", value); }
        }

        /// <summary>The recorded objects of the block, checked against the objects of the project (the symbol scope).</summary>
        public DataLoggingAdvancedViewModel DataLoggingAdvancedViewModel
        {
            get
            {
                return _dataLoggingAdvancedViewModel
                    ?? (_dataLoggingAdvancedViewModel = new DataLoggingAdvancedViewModel((DataLoggingBlock)AssociatedFunctionBlock, SymbolScope ?? Enumerable.Empty<BasePlcObject>()));
            }
        }
    }
}
