/*
 * Code-behind for the system word grid, whose DataContext carries a ProgramTreeItemType. Each time
 * the DataContext changes, the control sets its help section id through HelpProperty to match the
 * tree item type. On unload it commits any open edit, or cancels it if committing throws. The
 * constructor also sizes the columns with column 3 in the stretched list and limits edit triggers.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Xceed.Wpf.DataGrid;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.SimpleObjects
{
    /// <summary>
    /// Interaction logic for SystemWordDataGrid.xaml
    /// </summary>
    public partial class SystemWordDataGrid : UserControl
    {
        #region Constructors and Initializers
        public SystemWordDataGrid()
        {
            InitializeComponent();
            this.Unloaded += ApplyCancelButtons_ApplyButtonClick;
            // Subscribing here means the help section is set whenever the DataContext is assigned
            // or replaced.
            this.DataContextChanged += OnDataContextChanged;
            GridColumnResizeHelper gridColumnResizeHelper = new GridColumnResizeHelper();
            List<int> stretchedColumns = new List<int>() { 3 };
            gridColumnResizeHelper.AjustColumnsSize( this.dataGrid, stretchedColumns );
            this.dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
        }
        #endregion

        private void OnDataContextChanged( object sender, DependencyPropertyChangedEventArgs args )
        {
            // "SystemWord" is the default, used when the new value is null or is a type not tested
            // below.
            string helpSectionId = "SystemWord";
            if( args.NewValue != null )
            {
                // This is a direct cast, so a non-null DataContext that is not a
                // ProgramTreeItemType throws InvalidCastException here. For example,
                // ItemOutputStatus maps to "OutputStatus" and ItemNetworkObjectInfo maps to
                // "NetworkObjectsSection".
                ProgramTreeItemType newType = (ProgramTreeItemType)args.NewValue;
                if( newType == ProgramTreeItemType.ItemInputStatus )
                {
                    helpSectionId = "InputStatus";
                }
                else if( newType == ProgramTreeItemType.ItemOutputStatus )
                {
                    helpSectionId = "OutputStatus";
                }
                else if( newType == ProgramTreeItemType.ItemNetworkObjectInfo )
                {
                    helpSectionId = "NetworkObjectsSection";
                }
            }
            // This runs for every change, including a change to null, so the section id is always
            // reset and never keeps a stale value.
            HelpProperty.SetSectionId( this, helpSectionId );
        }

        /// <summary>
        /// Runs on Unloaded: it tries EndEdit, and if that throws, CancelEdit discards the pending
        /// value so the exception does not leave the handler.
        /// </summary>
        private void ApplyCancelButtons_ApplyButtonClick( object sender, RoutedEventArgs e )
        {
            try
            {
                this.dataGrid.EndEdit();
            }
            catch
            {
                this.dataGrid.CancelEdit();
            }
        }
    }
}
