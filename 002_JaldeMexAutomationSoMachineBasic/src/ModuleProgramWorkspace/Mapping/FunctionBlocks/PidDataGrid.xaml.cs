/*
 * Code-behind for the PID data grid: it sets up the grid's column sizing and single-click editing,
 * and opens the PID assistant in a modal popup. The popup shares the grid's presenter as its
 * DataContext. When the control unloads, any pending cell edit is committed, or cancelled if
 * committing throws.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
    /// <summary>
    /// Data grid for pid controls
    /// </summary>
    public partial class PidDataGrid : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PidDataGrid()
        {
            InitializeComponent();
            // The apply handler runs on Unloaded, so an edit still in progress is settled when the
            // control leaves the visual tree.
            Unloaded += ApplyCancelButtons_ApplyButtonClick;
            var gridColumnResizeHelper = new GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(dataGrid, new System.Collections.Generic.List<int> { 5 });
            // A single click puts a cell into edit mode, without a first click to select it.
            this.dataGrid.EditTriggers = Xceed.Wpf.DataGrid.EditTriggers.SingleClick;
        }

        /// <summary>
        /// OnAssistantButtonClick
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void OnAssistantButtonClick(object sender, RoutedEventArgs e)
        {
            // This is a direct cast, so a DataContext of another type throws here; only null is
            // handled by the check below.
            var presenter = (ProgramWorkspacePresenter)mainGrid.DataContext;
            if (presenter != null && presenter.SelectedPidVm != null)
            {
                var popupWindow = new PopupWindows
                {
                    Owner = Application.Current.MainWindow,
                    WindowStyle = WindowStyle.None,
                    Height = 600,
                    Width = 900,
                    ResizeMode = ResizeMode.NoResize,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Title = string.Format(LocalizationResources.lblPidAssistant, presenter.SelectedPidVm.BaseObject.Index)
                };
                // F1 in the popup opens help for that window.
                HelpSubscriptionHelper.SubscribeF1ToHelp(popupWindow);

                // The assistant gets the same presenter object as the grid, not a copy, and the
                // presenter's SelectedPidVm sets which PID the title names.
                popupWindow.PopupContent = new PidAssistant(popupWindow)
                {
                    DataContext = mainGrid.DataContext
                };

                // Show the popup window as a dialog.
                popupWindow.ShowDialog();
            }
        }

        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // EndEdit commits the cell currently being edited.
                dataGrid.EndEdit();
            }
            catch
            {
                // If committing throws, the edit is discarded so the grid does not stay in edit
                // mode.
                dataGrid.CancelEdit();
            }
        }
    }
}
