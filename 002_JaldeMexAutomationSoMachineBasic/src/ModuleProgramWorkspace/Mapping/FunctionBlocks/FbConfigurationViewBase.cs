/*
 * Base for function block configuration views that adds edit handling on top of drag support. A
 * view registers its grid once, and its Apply and Cancel handlers both end the grid's current
 * edit.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
    #region using directives

    using DragAndDrop;
    using System.Windows;

    using CustomerSoftware.Pace.CSGridControl;

    #endregion

    public abstract class FbConfigurationViewBase : DragableFromWorkspaceView
    {
        /// <summary>
        /// Null until InitializeDataGrid runs, so EndEdit does nothing before then.
        /// </summary>
        private GridControl DataGrid { get; set; }

        protected void InitializeDataGrid(GridControl dataGrid)
        {
            DataGrid = dataGrid;
        }

        protected virtual void OnApplyButtonClick(object sender, RoutedEventArgs e)
        {
            EndEdit();
        }

        protected virtual void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            EndEdit();
        }
 
        protected virtual void EndEdit()
        {
            if (DataGrid == null)
            {
                return;
            }

            // Commits the pending edit; if the commit throws for any reason, the edit is cancelled
            // instead, which discards the uncommitted values.
            try
            {
                DataGrid.EndEdit();
            }
            catch
            {
                DataGrid.CancelEdit();
            }
        }

    }
}
