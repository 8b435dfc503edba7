/*
 * Code-behind for the memory objects grid. After InitializeComponent creates dataGrid, it passes
 * the grid to GridColumnResizeHelper with the list { 4 } and limits entering edit mode to the
 * begin-edit command or a click on the current cell.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.SimpleObjects
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Controls;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

    /// <summary>
    /// Interaction logic for MemoryObjectsView.xaml
    /// </summary>
    public partial class MemoryObjectsView : UserControl
    {
        public MemoryObjectsView()
        {
            this.InitializeComponent();

            var gridResizer = new GridColumnResizeHelper();
            gridResizer.AjustColumnsSize(this.dataGrid, new List<int> { 4 });  

            this.dataGrid.EditTriggers = Xceed.Wpf.DataGrid.EditTriggers.BeginEditCommand | Xceed.Wpf.DataGrid.EditTriggers.ClickOnCurrentCell;
        }
    }
}
