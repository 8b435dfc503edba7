/*
 * Code-behind for the system bit grid, a DragableFromWorkspaceView. It sizes the columns with
 * column 3 in the stretched list and limits edit triggers. When the control unloads, it ends any
 * edit still in progress so the grid is not left in edit mode.
 */
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.DataGrid;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.SimpleObjects
{
    /// <summary>
    /// Interaction logic for SystemBitDataGrid.xaml
    /// </summary>
    public partial class SystemBitDataGrid : DragableFromWorkspaceView
    {
        #region Constructors and Initializers
        public SystemBitDataGrid()
        {
            InitializeComponent();
            // The handler is attached to Unloaded even though its name speaks of an apply button,
            // so a pending edit is committed whenever the view leaves the visual tree.
            this.Unloaded += this.ApplyCancelButtons_ApplyButtonClick;
            GridColumnResizeHelper gridColumnResizeHelper = new GridColumnResizeHelper();
            List<int> stretchedColumns = new List<int>() { 3 };
            gridColumnResizeHelper.AjustColumnsSize( this.dataGrid, stretchedColumns );
            this.dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
        }
        #endregion

        /// <summary>
        /// First tries to commit the current edit. If EndEdit throws for any reason, such as a
        /// rejected value, the catch cancels the edit instead, so no exception escapes the Unloaded
        /// event.
        /// </summary>
        private void ApplyCancelButtons_ApplyButtonClick( object sender, RoutedEventArgs e )
        {
            try
            {
                this.dataGrid.EndEdit();
            }
            catch
            {
                // Cancelling drops the uncommitted cell value and leaves the row as it was before
                // the edit.
                this.dataGrid.CancelEdit();
            }
        }
    }
}
