/*
 * Code-behind for the output assembly grid. It sizes the columns with column 4 in the stretched
 * list and limits edit triggers. It also switches the "FallbackValue" column title according to
 * the CpuBehavior MaintainOnFallback flag of the project held by SoMachineBasicContext. The title
 * is applied once here and then refreshed through PropertyChanged.
 */
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using Xceed.Wpf.DataGrid;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.NetworkObjects
{
    /// <summary>
    /// Interaction logic for OutputAssembly.xaml
    /// </summary>
    public partial class OutputAssembly : UserControl
    {
        public OutputAssembly()
        {
            InitializeComponent();
            GridColumnResizeHelper gridColumnResizeHelper = new GridColumnResizeHelper();
            List<int> stretchedColumns = new List<int>() { 4 };
            gridColumnResizeHelper.AjustColumnsSize( this.dataGrid, stretchedColumns );
            this.dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;

            CpuBehaviorConfiguration cpuBehaviorConfiguration = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior;
            // The lambda captures this control, so every matching notification updates this grid's
            // column title.
            cpuBehaviorConfiguration.PropertyChanged += ( s, e ) =>
            {
                // The comparison is a plain string match, so a renamed property would stop the
                // title from following the setting.
                if( e.PropertyName == "MaintainOnFallback" )
                {
                    this.UpdateFallbackColumnTitle();
                }
            };
            // Without this first call the column would keep its markup title until the setting
            // changed.
            this.UpdateFallbackColumnTitle();
        }

        private void UpdateFallbackColumnTitle()
        {
            // The column is looked up by the name "FallbackValue" in the grid's column collection.
            // The ternary picks the maintain-value header when MaintainOnFallback is true and the
            // fallback header when it is false.
            this.dataGrid.Columns[ "FallbackValue" ].Title = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior.MaintainOnFallback ? LocalizationResources.headerMaintainValue : LocalizationResources.headerNetworkObjectFallBack;
        }
    }
}
