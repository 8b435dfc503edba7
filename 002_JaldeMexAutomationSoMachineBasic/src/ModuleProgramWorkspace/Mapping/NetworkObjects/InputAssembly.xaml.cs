/*
 * Code-behind for the input assembly grid: it sizes the columns with column 3 in the stretched
 * list and limits editing to the begin-edit command or a click on the current cell.
 */
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using Xceed.Wpf.DataGrid;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.NetworkObjects
{
    /// <summary>
    /// Interaction logic for InputAssembly.xaml
    /// </summary>
    public partial class InputAssembly : UserControl
    {
        public InputAssembly()
        {
            InitializeComponent();            
            GridColumnResizeHelper gridColumnResizeHelper = new GridColumnResizeHelper();
            List<int> stretchedColumns = new List<int>() { 3 };
            gridColumnResizeHelper.AjustColumnsSize(this.dataGrid, stretchedColumns);
            // A click on a cell that is not yet current only moves the current cell; a second
            // click on it starts the edit.
            this.dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
        }
    }
}
