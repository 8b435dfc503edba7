/*
 * Code-behind for a memory bit data grid that can be dragged from the workspace view. The
 * constructor builds the XAML tree, sizes the columns through GridColumnResizeHelper and sets when
 * cells enter edit mode. On unload, a cell still being edited is committed, or rolled back if
 * committing throws.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.SimpleObjects
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;

    public partial class MemoryBitDataGrid : DragableFromWorkspaceView
    {
        public MemoryBitDataGrid()
        {
            // Must run first, because dataGrid exists only after the XAML has been loaded.
            this.InitializeComponent();

            // Hooked to Unloaded so that an edit still open when the control leaves the visual
            // tree is closed one way or the other.
            this.Unloaded += this.ApplyCancelButtons_ApplyButtonClick;

            var gridResizer = new GridColumnResizeHelper();
            gridResizer.AjustColumnsSize(this.dataGrid, new List<int> { 3 });

            // Editing starts from the begin-edit command or from a click on the cell that is
            // already current, not from the click that first moves to a cell.
            this.dataGrid.EditTriggers = Xceed.Wpf.DataGrid.EditTriggers.BeginEditCommand | Xceed.Wpf.DataGrid.EditTriggers.ClickOnCurrentCell;
        }

        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                this.dataGrid.EndEdit();
            }
            catch
            {
                // User made an unfinished edit, we can't commit it, so rollback
                this.dataGrid.CancelEdit();
            }
        }
    }
}
