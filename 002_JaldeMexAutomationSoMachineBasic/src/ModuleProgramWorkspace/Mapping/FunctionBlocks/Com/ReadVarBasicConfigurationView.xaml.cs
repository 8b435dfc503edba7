using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Com
{
    /// <summary>
    /// Interaction logic for ReadVarBasicConfigurationView.xaml
    /// </summary>
    public partial class ReadVarBasicConfigurationView
    {
        /// <summary>
        /// Builds the parameter grid view for this function block, with apply and cancel buttons.
        /// </summary>
        public ReadVarBasicConfigurationView()
        {
            // Must run first, because it assigns the dataGrid field from the XAML.
            InitializeComponent();
            // Must precede the resize call below, since it prepares the grid that the helper
            // adjusts.
            InitializeDataGrid(dataGrid);
            //For description column auto size based on other columns and window size
            var gridColumnResizeHelper = new GridColumnResizeHelper();
            // The value in the list is passed to the helper as is.
            gridColumnResizeHelper.AjustColumnsSize(dataGrid, new List<int> { 11 });
        }
    }
}
