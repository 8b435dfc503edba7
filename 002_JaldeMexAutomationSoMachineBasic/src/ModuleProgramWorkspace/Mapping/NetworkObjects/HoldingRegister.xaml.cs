/*
 * Code-behind for the holding register grid. The constructor loads the XAML, asks the column
 * helper to size the grid with column 3 in the stretched list, and restricts how cell editing
 * starts. It keeps no state of its own.
 */
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Xceed.Wpf.DataGrid;
using Xceed;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.SimpleObjects;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.NetworkObjects
{
    /// <summary>
    /// Interaction logic for HoldingRegister.xaml
    /// </summary>
    public partial class HoldingRegister : UserControl
    {
        public HoldingRegister() 
        {
            InitializeComponent();
            GridColumnResizeHelper gridColumnResizeHelper = new GridColumnResizeHelper();
            List<int> stretchedColumns = new List<int>() { 3 };
            // The helper receives the grid and the list in a single call, after
            // InitializeComponent has created dataGrid.
            gridColumnResizeHelper.AjustColumnsSize(this.dataGrid,stretchedColumns);
            // With only these two Xceed flags, a cell enters edit mode on the begin-edit command
            // or on a click on the cell that is already current, so clicking another cell first
            // makes it current.
            this.dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
        }
        }
}
