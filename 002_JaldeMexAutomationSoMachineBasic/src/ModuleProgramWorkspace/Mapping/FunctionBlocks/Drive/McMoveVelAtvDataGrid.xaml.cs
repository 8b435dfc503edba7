/*
 * Code-behind for the McMoveVelAtv grid: builds it, hands it to InitializeDataGrid, and passes the
 * list {6} to GridColumnResizeHelper.AjustColumnsSize, the same setup used by McJogAtvDataGrid.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Drive
{
    #region using directives

    using System.Collections.Generic;

    using Helpers;

    #endregion

    public partial class McMoveVelAtvDataGrid
    {
        public McMoveVelAtvDataGrid()
        {
            InitializeComponent();
            InitializeDataGrid(dataGrid);
            GridColumnResizeHelper gridColumnResizeHelper = new GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(dataGrid, new List<int> { 6 });
        }
    }
}
