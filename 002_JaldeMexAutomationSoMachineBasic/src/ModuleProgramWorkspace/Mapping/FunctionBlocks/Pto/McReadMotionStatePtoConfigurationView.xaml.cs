using System.Collections.Generic;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Pto
{
    /// <summary>
    /// Interaction logic for McReadMotionStatePtoConfigurationView.xaml
    /// </summary>
    public partial class McReadMotionStatePtoConfigurationView
    {
        /// <summary>
        /// Builds the read motion state parameter grid view.
        /// </summary>
        public McReadMotionStatePtoConfigurationView()
        {
            // Must run first, because dataGrid is assigned here from the XAML and used by the
            // calls below.
            InitializeComponent();
            // Initializes the data grid.
            InitializeDataGrid(dataGrid);
            //For description column auto size based on other columns and window size
            var gridColumnResizeHelper = new GridColumnResizeHelper();
            // Runs after the grid is initialized, so the helper works on the prepared grid.
            gridColumnResizeHelper.AjustColumnsSize(dataGrid, new List<int> { 5 });
        }
    }
}
