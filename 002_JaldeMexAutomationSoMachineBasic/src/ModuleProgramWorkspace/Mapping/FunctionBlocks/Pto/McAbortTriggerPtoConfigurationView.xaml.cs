using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Pto
{
    /// <summary>
    /// Interaction logic for McAbortTriggerPtoConfigurationView.xaml
    /// </summary>
    public partial class McAbortTriggerPtoConfigurationView
    {
        /// <summary>
        /// Builds the abort trigger parameter grid view.
        /// </summary>
        public McAbortTriggerPtoConfigurationView()
        {
            // Must run first, because it assigns the dataGrid field that the next two calls use.
            InitializeComponent();
            InitializeDataGrid(dataGrid);
            //For description column auto size based on other columns and window size
            var gridColumnResizeHelper = new GridColumnResizeHelper();
            // Must stay after InitializeDataGrid, so the helper sees the prepared grid.
            gridColumnResizeHelper.AjustColumnsSize(dataGrid, new List<int> { 5 });
        }
    }
}
