/*
 * Code-behind for a function block configuration view on FbConfigurationViewBase. It loads the
 * XAML, runs the base-class grid setup and then sizes the columns with the helper.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.SimpleObjects;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Pto
{
    /// <summary>
    /// Interaction logic for McPowerPtoConfigurationView.xaml
    /// </summary>
    public partial class McPowerPtoConfigurationView : FbConfigurationViewBase
    {
        public McPowerPtoConfigurationView()
        {
            InitializeComponent();
            // This call depends on InitializeComponent having run first, since that is what
            // assigns dataGrid from the markup.
            InitializeDataGrid(this.dataGrid);
            
            GridColumnResizeHelper gridColumnResizeHelper = new GridColumnResizeHelper();
            // Index 5 is the only column placed in the stretched list for this grid.
            List<int> stretchedColumns = new List<int> { 5 };
            gridColumnResizeHelper.AjustColumnsSize(this.dataGrid, stretchedColumns);
        }
    }
}
