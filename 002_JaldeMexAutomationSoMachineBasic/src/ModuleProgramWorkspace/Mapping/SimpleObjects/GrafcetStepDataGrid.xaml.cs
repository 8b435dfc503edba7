/*
 * Configures the grid's column sizing and edit triggers once at construction, then, when the view
 * unloads, commits any cell edit still open and discards it if the commit throws.
 */
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.SimpleObjects
{
    /// <summary>
    /// Interaction logic for GrafcetStepDataGrid.xaml
    /// </summary>
    public partial class GrafcetStepDataGrid : DragableFromWorkspaceView
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public GrafcetStepDataGrid()
        {
            InitializeComponent();
            // The apply handler doubles as the Unloaded handler, so leaving the view ends an open
            // edit instead of leaving it pending.
            Unloaded += ApplyCancelButtons_ApplyButtonClick;

            var gridColumnResizeHelper = new GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(dataGrid, new List<int> { 3});
            // Editing starts only through the begin-edit command or a click on the cell that is
            // already current.
            dataGrid.EditTriggers = Xceed.Wpf.DataGrid.EditTriggers.BeginEditCommand | Xceed.Wpf.DataGrid.EditTriggers.ClickOnCurrentCell;
        }
        #endregion

        #region Event handler

        /// <summary>
        /// ApplyCancelButtons_ApplyButtonClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            // A throwing commit falls back to cancelling, so no exception escapes the Unloaded
            // event.
            try
            {
                dataGrid.EndEdit();
            }
            catch
            {
                dataGrid.CancelEdit();
            }
        }

        #endregion
    }
}
