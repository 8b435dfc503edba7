/*
 * Code-behind for a function block configuration view built on FbConfigurationViewBase. The
 * constructor loads the XAML, hands the grid to the base-class grid setup, and then has the column
 * helper size the grid.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.DataGrid;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.SimpleObjects;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Pto
{
    public partial class McMoveRelativePtoConfigurationView : FbConfigurationViewBase
    {
        public McMoveRelativePtoConfigurationView()
        {
            InitializeComponent();
            // This has to come after InitializeComponent, because the dataGrid field is only
            // assigned while the XAML content loads.
            InitializeDataGrid(this.dataGrid);
            
            GridColumnResizeHelper gridColumnResizeHelper = new GridColumnResizeHelper();
            // Column 11 is the only index passed in the stretched list, and no other column gets
            // an entry.
            List<int> stretchedColumns = new List<int> { 11 };
            gridColumnResizeHelper.AjustColumnsSize(this.dataGrid, stretchedColumns);
        }
    }
}
