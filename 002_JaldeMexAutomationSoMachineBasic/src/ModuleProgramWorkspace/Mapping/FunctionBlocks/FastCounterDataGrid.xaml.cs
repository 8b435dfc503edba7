/*
 * Code-behind for a fast-counter mapping grid. It sets up column sizing and single-click editing,
 * and when the control unloads it commits any pending cell edit, or cancels the edit if committing
 * throws.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Controls.Primitives;
using System.Diagnostics.CodeAnalysis;

using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;


using JaldeMex.Automation.SoMachineBasic.Entities;

using JaldeMex.Automation.SoMachineBasic.Business.Helpers;

using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

using JaldeMex.Automation.SoMachineBasic.UI.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
    /// <summary>
    /// Interaction logic for FastCounterDataGrid.xaml
    /// </summary>
    public partial class FastCounterDataGrid : DragableFromWorkspaceView
    {
        #region Constructor


        public FastCounterDataGrid()
        {
            this.InitializeComponent();
            // Despite its name, the handler runs on Unloaded, so leaving the view finishes an edit
            // that is still open.
            this.Unloaded += this.ApplyCancelButtons_ApplyButtonClick;
            var gridColumnResizeHelper = new GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(this.dataGrid, new List<int> { 7 });
            // One click puts a cell straight into edit mode instead of needing a second click.
            Xceed.Wpf.DataGrid.EditTriggers editTriggers = Xceed.Wpf.DataGrid.EditTriggers.SingleClick;
            this.dataGrid.EditTriggers = editTriggers;
        }


        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Committing can throw, for example when the cell content fails validation.
                this.dataGrid.EndEdit();
            }
            catch
            {
                // A failed commit is discarded, so unloading finishes without an exception and the
                // edited cell keeps its prior value.
                this.dataGrid.CancelEdit();
            }
        }



        #endregion
    }
}
