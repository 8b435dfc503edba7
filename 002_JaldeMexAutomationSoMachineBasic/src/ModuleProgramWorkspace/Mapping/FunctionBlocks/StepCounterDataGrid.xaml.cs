/*
 * Code-behind for the draggable step counter grid, which is an Xceed DataGrid. The constructor
 * sizes the columns through the resize helper with the list {3}. It also restricts editing
 * triggers. When the control unloads, any pending edit is committed, or cancelled if the commit
 * throws.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using Xceed.Wpf.DataGrid;


namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
    /// <summary>
    ///     Auto-generated StepCounterDataGrid code behind
    /// </summary>
    public partial class StepCounterDataGrid : DragableFromWorkspaceView
    {
        public StepCounterDataGrid()
        {
            InitializeComponent();
            Unloaded += ApplyCancelButtons_ApplyButtonClick; 
            var gridColumnResizeHelper = new GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(dataGrid, new List<int> { 3 });
            // A cell enters edit mode only through the begin-edit command or a click on the cell
            // that is already current, not on the first click.
            dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
        }

       
        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            // This runs from Unloaded. A failed commit discards the edit instead of letting the
            // exception escape.
            try
            {
                dataGrid.EndEdit();
           
            } catch
            {
                dataGrid.CancelEdit();
            }
        }
    }
}
