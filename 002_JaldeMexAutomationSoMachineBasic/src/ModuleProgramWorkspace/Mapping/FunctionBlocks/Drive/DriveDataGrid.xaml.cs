/*
 * Code-behind that builds the drive grid, hands it to InitializeDataGrid, and passes the list {3}
 * to GridColumnResizeHelper.AjustColumnsSize.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Drive
{
    #region using directives

    using System.Windows;
    using System.Windows.Controls;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    using Helpers;
    using Resources;
    using Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.DataLogging;
    using Controls;
    #endregion

    public partial class DriveDataGrid
    {
        public DriveDataGrid()
        {
            InitializeComponent();
            // Registers the grid first, then applies column sizing to the same grid.
            InitializeDataGrid(dataGrid);
            GridColumnResizeHelper gridColumnResizeHelper = new GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(dataGrid, new List<int> {3});
        }
    }
}
