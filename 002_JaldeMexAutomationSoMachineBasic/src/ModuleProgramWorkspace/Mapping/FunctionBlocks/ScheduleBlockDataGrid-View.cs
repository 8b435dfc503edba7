using System.Collections.Generic;
using System.Windows.Controls;
using Xceed.Wpf.DataGrid;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using System.Windows;
using System.Diagnostics.CodeAnalysis;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
    /// <summary>
    /// Interaction logic for ScheduleBlockDataGrid.xaml
    /// </summary>
    public partial class ScheduleBlockDataGrid : UserControl
    {
        public ScheduleBlockDataGrid()
        {
            InitializeComponent();

            // Unloading commits any pending edit, so leaving the grid behaves like pressing Apply;
            // an edit that fails to commit is discarded.
            this.Unloaded += new RoutedEventHandler(this.ApplyCancelButtons_ApplyButtonClick);

            var resizeHelper = new GridColumnResizeHelper();

            // Columns 4 to 9 and 17 get their sizes adjusted by the helper; the indexes must be
            // updated if the column layout changes.
            resizeHelper.AjustColumnsSize(dataGrid, new List<int>{4, 5, 6, 7, 8, 9, 17});
            
            dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
        }

        /// <summary>
        /// ApplyButton click event handler. Validate the new value
        /// <param name="sender">The widget that called this event handler</param>
        /// <param name="e">Routed event arguments</param>
        /// </summary>
        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            // A commit that throws is caught and cancelled, so an invalid cell value never escapes
            // the grid.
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
