/*
 * Code-behind for a draggable workspace view that hosts an Xceed data grid. The constructor sets
 * up column sizing and edit triggers. When the view unloads, any cell edit still in progress is
 * closed.
 */
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using Xceed.Wpf.DataGrid;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
    /// <summary>
    /// Interaction logic for MsgDataGrid.xaml
    /// </summary>
    public partial class MsgDataGrid : DragableFromWorkspaceView
    {
        public MsgDataGrid()
        {
            this.InitializeComponent();
            // The unload event reuses the commit handler, so leaving the view ends any edit in
            // progress.
            this.Unloaded += new RoutedEventHandler(this.ApplyCancelButtons_ApplyButtonClick);

            GridColumnResizeHelper _gridColumnResizer = new GridColumnResizeHelper();
            _gridColumnResizer.AjustColumnsSize(dataGrid, new List<int>{3});

            // Editing starts only through the begin-edit command or a click on the cell that is
            // already current.
            dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
        }

        /// <summary>
        /// Commits the current edit; if EndEdit throws, the edit is cancelled instead, so that
        /// exception does not escape the handler.
        /// </summary>
        private void ApplyCancelButtons_ApplyButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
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
