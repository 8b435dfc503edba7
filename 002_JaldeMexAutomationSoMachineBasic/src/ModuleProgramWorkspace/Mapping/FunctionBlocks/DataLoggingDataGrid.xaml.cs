/*
 * Code-behind for the data logging grid: sets the grid's edit behaviour and column sizing, and
 * opens a modal assistant for the selected data logging object. The assistant gets that object's
 * advanced view model and is read-only when the online modification rules say so for the current
 * mapping type.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
    #region using directives

    using System.Windows;
    using System.Windows.Controls;
    using System.Collections.Generic;

    using Helpers;
    using Resources;
    using Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.DataLogging;
    using Behaviors;
    using UI.Controls;

    #endregion

    public partial class DataLoggingDataGrid
    {
        public DataLoggingDataGrid()
        {
            InitializeComponent();
            // Hands the grid to InitializeDataGrid before the resize helper and edit triggers are
            // applied.
            InitializeDataGrid(dataGrid);

            GridColumnResizeHelper gridColumnResizeHelper = new GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(dataGrid, new List<int> { 5 });
            // Editing starts only through the begin-edit command or a click on a cell that is
            // already current, not on the first click into a cell.
            dataGrid.EditTriggers = Xceed.Wpf.DataGrid.EditTriggers.BeginEditCommand | Xceed.Wpf.DataGrid.EditTriggers.ClickOnCurrentCell;
        }

        private void OnAssistantButtonClick(object sender, RoutedEventArgs e)
        {
            // The direct cast throws if the DataContext is set to another type; a null DataContext
            // passes the cast and is caught by the next check.
            var dataContext = (ProgramWorkspacePresenter)dataGrid.DataContext;
            if (dataContext != null && dataContext.SelectedDataObjectVm != null)
            {
                // Only a data logging selection opens the assistant; any other selection makes the
                // click do nothing.
                if (dataContext.SelectedDataObjectVm is DataLoggingViewModel)
                {
                    var popup = new PopupWindows
                    {
                        Owner = Application.Current.MainWindow,
                        WindowStyle = WindowStyle.None,
                        Height = 700,
                        Width = 900,
                        ResizeMode = ResizeMode.NoResize,
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        Title = string.Format(LocalizationResources.lblDataLoggingAssistant, ((DataLoggingViewModel)dataContext.SelectedDataObjectVm).BaseObject.Index)
                    };
                    // Hooks F1 on the popup to help before the popup is shown.
                    HelpSubscriptionHelper.SubscribeF1ToHelp(popup);
                    popup.PopupContent = new DataLoggingAssistant(popup)
                    {
                        DataContext = ((DataLoggingViewModel)dataContext.SelectedDataObjectVm).DataLoggingAdvancedViewModel,
                        IsEditable = !OnlineGridModificationBehaviour.IsAssistantReadOnly(((DataLoggingViewModel) dataContext.SelectedDataObjectVm),dataContext.SelectedMappingType)
                    };
                    // ShowDialog blocks until the assistant window closes.
                    popup.ShowDialog();
                }

            }
        }
    }
}
