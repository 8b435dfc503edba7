/*
 * Code-behind for the input register grid. It sizes the columns with column 4 in the stretched
 * list and restricts how edits begin. It also keeps the title of the "FallbackValue" column in
 * step with the project's MaintainOnFallback setting, which is read from the shared
 * SoMachineBasicContext singleton. The title is set once at construction and again whenever that
 * setting raises PropertyChanged.
 */
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.DataGrid;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.NetworkObjects
{
    /// <summary>
    /// Interaction logic for InputRegister.xaml
    /// </summary>
    public partial class InputRegister : UserControl
    {
        public InputRegister()
        {
            InitializeComponent();
            GridColumnResizeHelper gridColumnResizeHelper = new GridColumnResizeHelper();
            List<int> stretchedColumns = new List<int>() { 4 };
            gridColumnResizeHelper.AjustColumnsSize( this.dataGrid, stretchedColumns );
            this.dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;

            CpuBehaviorConfiguration cpuBehaviorConfiguration = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior;
            // The handler reacts only when the property name is exactly "MaintainOnFallback", so
            // other CPU behaviour changes leave the title untouched.
            cpuBehaviorConfiguration.PropertyChanged += ( s, e ) =>
            {
                if( e.PropertyName == "MaintainOnFallback" )
                {
                    this.UpdateFallbackColumnTitle();
                }
            };
            // PropertyChanged fires only on later changes, so this call sets the title for the
            // value the setting already has.
            this.UpdateFallbackColumnTitle();
        }

        private void UpdateFallbackColumnTitle()
        {
            // Reads the current project's setting on every call. True gives headerMaintainValue
            // and false gives headerNetworkObjectFallBack, so turning the option on renames the
            // column at once.
            this.dataGrid.Columns[ "FallbackValue" ].Title = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior.MaintainOnFallback ? LocalizationResources.headerMaintainValue : LocalizationResources.headerNetworkObjectFallBack;
        }
    }
}
