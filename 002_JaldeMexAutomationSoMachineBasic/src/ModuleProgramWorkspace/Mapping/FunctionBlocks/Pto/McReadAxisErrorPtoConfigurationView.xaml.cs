using System.Collections.Generic;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Pto
{
    /// <summary>
    /// Interaction logic for McReadAxisErrorPtoConfigurationView.xaml
    /// </summary>
    public partial class McReadAxisErrorPtoConfigurationView
    {
        /// <summary>
        /// Builds the read axis error parameter grid view.
        /// </summary>
        public McReadAxisErrorPtoConfigurationView()
        {
            // Must run first, because it assigns the dataGrid field that the next two calls use.
            InitializeComponent();
            // Must precede the resize call, which expects the grid already prepared.
            InitializeDataGrid(dataGrid);
            //For description column auto size based on other columns and window size
            var gridColumnResizeHelper = new GridColumnResizeHelper();
            // The value in the list is passed to the helper as is.
            gridColumnResizeHelper.AjustColumnsSize(dataGrid, new List<int> { 5 });
        }
    }
}
