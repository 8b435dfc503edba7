/*
 * Loads the view's markup, applies the shared grid initialization, and then passes the grid and a
 * one-value list to a column resize helper.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Drive
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
    
    /// <summary>
    /// Interaction logic for McReadStatusAtvDataGrid.xaml
    /// </summary>
    public partial class McReadStatusAtvDataGrid
    {
        public McReadStatusAtvDataGrid()
        {
            this.InitializeComponent();
            // Calling this before InitializeComponent would hand it a null dataGrid, since the
            // markup load is what assigns the field.
            this.InitializeDataGrid(this.dataGrid);
            var gridColumnResizeHelper = new GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(this.dataGrid, new List<int> { 5 }); 
        }
    }
}
