/*
 * Code-behind for the draggable timer grid, an Xceed DataGrid. It passes the list {8} to the
 * column resize helper. It limits editing to the begin-edit command or a click on the current
 * cell. When the control unloads, it commits any open edit and falls back to cancelling it if the
 * commit throws.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using System.Windows;
using Xceed.Wpf.DataGrid;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
    /// <summary>
    ///     Auto-generated TimerDataGrid code behind
    /// </summary>
    public partial class TimerDataGrid : DragableFromWorkspaceView
    {
        public TimerDataGrid()
        {
            InitializeComponent();
            Unloaded += ApplyCancelButtons_ApplyButtonClick;
            var gridColumnResizeHelper = new GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(dataGrid, new List<int> { 8 });
            // A first click only selects a cell, and a second click on the current cell begins
            // editing.
            dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
        }


        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            // This runs from Unloaded. If EndEdit throws, CancelEdit drops the uncommitted value.
            try
            {
                dataGrid.EndEdit();

            }
            catch
            {
                dataGrid.CancelEdit();
            }
        }
    }
}
