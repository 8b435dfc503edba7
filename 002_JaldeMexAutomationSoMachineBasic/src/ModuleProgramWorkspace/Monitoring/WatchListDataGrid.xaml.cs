/*
 * Hosts the watch-list grid used while monitoring. A WatchListController is bound through a
 * dependency property, and row selection is kept in step both ways between the grid and the
 * controller. The set of expressions the PLC monitors follows the rows currently realized on
 * screen: loading, unloading, scrolling and a change of selected watch list all lead to
 * UpdateAnimationTableObjects. When the PLC is not synchronized that method stores the visible
 * expressions; when it is, it adds and removes only the difference. Lazily created RelayCommands
 * give the XAML add, insert, remove, value-representation, cross-reference and trace actions, and
 * a code-built popup under the text box lists the controller's Suggestions. At most one trace
 * window is kept in a field, and its Closing and Closed handlers offer to export unsaved data and
 * release the tracing slot.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Microsoft.Practices.ServiceLocation;
    using JaldeMex.Automation.SoMachineBasic.Business;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
    using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
    using UserNotification = JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
    using JaldeMex.Automation.SoMachineBasic.Entities;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program;
    using JaldeMex.Automation.SoMachineBasic.UI.Controls;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Trace;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
    using Xceed.Wpf.DataGrid;

    /// <summary>
    /// Interaction logic for WatchListDataGrid.xaml
    /// </summary>
    public partial class WatchListDataGrid : UserControl, IWatchListView
    {
        /// <summary>
        /// Identifies the WatchListController Dependency Property
        /// </summary>
        public static readonly DependencyProperty WatchListControllerProperty = DependencyProperty.Register(
            "WatchListController",
            typeof(WatchListController),
            typeof(WatchListDataGrid),
            new PropertyMetadata(null, OnWatchListControllerChanged));

        /// <summary>
        /// Holds the single open trace window, or null when none is open. LaunchTraceWindowCommand
        /// creates a window only while this is null, and the window's Closed handler sets it back
        /// to null.
        /// </summary>
        private PopupWindows _traceViewPopupWindows;

        public WatchListController WatchListController
        {
            get { return (WatchListController)GetValue(WatchListControllerProperty); }
            set { SetValue(WatchListControllerProperty, value); }
        }

        /// <summary>
        /// WPF calls this when the WatchListController property changes, and by then the property
        /// already returns the new value. The old controller must be detached here from e.OldValue.
        /// Unsubscribe then removes any handler already on the new controller before Subscribe adds
        /// one, so setting the same controller twice still leaves a single PropertyChanged handler.
        /// </summary>
        public static void OnWatchListControllerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var watchListDataGrid = d as WatchListDataGrid;
            if (watchListDataGrid != null)
            {
                var oldController = e.OldValue as WatchListController;
                if (oldController != null)
                {
                    oldController.PropertyChanged -= watchListDataGrid.OnWatchListControllerPropertyChanged;
                    oldController.AttachedView = null;
                }

                watchListDataGrid.Unsubscribe();
                watchListDataGrid.Subscribe();
            }
        }

        private ICommand _launchTraceWindowCommand;
        /// <summary>
        /// Gets the trace,display graphical view of WatchList Values command.
        /// </summary>
        public ICommand LaunchTraceWindowCommand
        {
            get
            {
                // Created on first access and cached. Execute either opens a new trace window or,
                // when one is already open, only restores it from the minimized state, so repeated
                // execution does not open a second window.
                return _launchTraceWindowCommand ?? (_launchTraceWindowCommand = new RelayCommand(() =>
                {
                    // If the window is not opened
                    if (_traceViewPopupWindows == null)
                    {
                        //Show the button as checked.
                        WatchListController.ApplicationContext.AddWatchListTracing(WatchListController.SelectedWatchList.Entity.Id);

                        // The tracing slot for this watch list id is taken before the window
                        // exists. The Closed handler below releases it with RemoveWatchListTracing
                        // and resets IsTracing.
                        WatchListController.IsTracing = true;

                        //Set the paramters requried in the close modal dialog method.
                        var watchlistId = WatchListController.SelectedWatchList.Entity.Id;
                        // The id and controller are captured in locals so the Closed handler
                        // releases tracing on the same controller and watch list, even if the
                        // property or the selected watch list changes while the window is open.
                        var watchListController = WatchListController;

                        // The window is owned by the main window and centred on it, borderless but
                        // resizable. It starts at 950 by 720 and can shrink no smaller than 150 by
                        // 150.
                        _traceViewPopupWindows = new PopupWindows
                        {
                            Owner = Application.Current.MainWindow,
                            WindowStyle = WindowStyle.None,
                            Height = 720,
                            Width = 950,
                            MinHeight = 150,
                            MinWidth = 150,
                            ResizeMode = ResizeMode.CanResize,
                            WindowStartupLocation = WindowStartupLocation.CenterOwner,
                            Title = LocalizationResources.TraceWindowTitle,
                            PopupContent = new TraceView()
                        };

                        HelpSubscriptionHelper.SubscribeF1ToHelp(_traceViewPopupWindows);

                        // Only items marked IsTraced are passed, with the trace time base.
                        var viewModel = new TraceViewModel(_traceViewPopupWindows, WatchListController.SelectedWatchList.WatchListItemsViewModel.Where(e => e.IsTraced), WatchListController.TraceTimeBase);

                        // The view model becomes the DataContext of the TraceView before Show, so
                        // its bindings are in place on first display.
                        _traceViewPopupWindows.PopupContent.DataContext = viewModel;
                        _traceViewPopupWindows.Show();

                        // Intercept the close event to request user to export data if not done.
                        _traceViewPopupWindows.Closing += (sender, args) =>
                        {
                            // Setting AskForSaveBeforeClosing records that the export question is
                            // handled here. The Closed handler tests this flag and does not prompt
                            // a second time after this handler has set it.
                            viewModel.AskForSaveBeforeClosing = true;
                            // The question is asked only when some data is not yet exported and
                            // the export command can run; otherwise the window closes without a
                            // prompt.
                            if (!viewModel.AreAllDataExported && viewModel.ShowExportDataCommand.CanExecute(null))
                            {
                                var possibleResponses = UserNotification.QuestionResponses.Yes | UserNotification.QuestionResponses.No;
                                // Cancel is offered only when the view model allows the close to
                                // be aborted, so the choices are Yes and No, or Yes, No and
                                // Cancel.
                                if (viewModel.AllowCancelClose)
                                {
                                    possibleResponses |= UserNotification.QuestionResponses.Cancel;
                                }

                                // Ask receives resource keys, not text; it looks them up in
                                // LocalizationResources.
                                UserNotification.QuestionResponses result = Ask("TraceSaveBeforeClosing", "TraceSaveBeforeClosingTitle", UserNotification.InformationLevel.Question, possibleResponses);

                                // Yes exports and then lets the close go on; No falls through and
                                // the window closes without exporting.
                                if (result == UserNotification.QuestionResponses.Yes)
                                {
                                    viewModel.ShowExportDataCommand.Execute(null);
                                }
                                else if (result == UserNotification.QuestionResponses.Cancel)
                                {
                                    // Cancel keeps the window open and tells the view model the
                                    // close was abandoned.
                                    args.Cancel = true;
                                    viewModel.ClosingCancelled();
                                }
                            }
                        };

                        // Runs after the window has closed, whichever path closed it. It is where
                        // the window field and the tracing slot are released.
                        _traceViewPopupWindows.Closed += (sender, args) =>
                        {
                            //If traces are not exported
                            if (viewModel.ShowExportDataCommand.CanExecute(null)
                                && !viewModel.AskForSaveBeforeClosing && !viewModel.AreAllDataExported)
                            {
                                if (_traceViewPopupWindows.WindowState == WindowState.Minimized)
                                {
                                    _traceViewPopupWindows.WindowState = WindowState.Normal;
                                }

                                // Only Yes and No are offered here, because a window that has
                                // already raised Closed can no longer be kept open.
                                var result = Ask("TraceSaveBeforeClosing", "TraceSaveBeforeClosingTitle", UserNotification.InformationLevel.Question, UserNotification.QuestionResponses.Yes | UserNotification.QuestionResponses.No);

                                if (result == UserNotification.QuestionResponses.Yes)
                                {
                                    viewModel.ShowExportDataCommand.Execute(null);
                                }
                            }

                            // These steps run on every close, whether or not a prompt appeared.
                            // The view model drops its event subscriptions, and the field is
                            // cleared so the next launch builds a fresh window. Tracing is then
                            // released for the captured id.
                            viewModel.UnsubscribeEvent();
                            _traceViewPopupWindows = null;

                            //All set the property as false.
                            watchListController.ApplicationContext.RemoveWatchListTracing(watchlistId);

                            watchListController.IsTracing = false;
                        };
                    }
                    else
                    {
                        if (_traceViewPopupWindows.WindowState == WindowState.Minimized)
                        {
                            _traceViewPopupWindows.WindowState = WindowState.Normal;
                        }
                    }
                }, () =>
                {
                    // Can-execute needs all of these: a controller; a running simulator or a
                    // connected and synchronized PLC; a selected watch list with at least one item
                    // marked IsTraced; and the application context's consent to add tracing for
                    // that watch list id. Any missing piece returns false.
                    if (WatchListController != null)
                    {
                        if (WatchListController.ApplicationContext.IsSimuLaunched || WatchListController.ApplicationContext.ConnectedAndSync)
                        {
                            if (WatchListController.SelectedWatchList != null)
                            {
                                if (WatchListController.SelectedWatchList.WatchListItemsViewModel.Any(e => e.IsTraced))
                                {
                                    return WatchListController.ApplicationContext.CanAddWatchListTracing(WatchListController.SelectedWatchList.Entity.Id);
                                }
                            }
                        }
                    }

                    return false;
                }));
            }
        }

        ICommand _addNewObjectToWatchListCommand;
        public ICommand AddNewObjectToWatchListCommand
        {
            get
            {
                if (_addNewObjectToWatchListCommand == null)
                {
                    // Adds the address typed into NewWatchedAddress. It passes null as the second
                    // argument where the insert command passes the selected item's entity.
                    _addNewObjectToWatchListCommand = new RelayCommand(
                        () => this.WatchListController.AddNewObjectToWatchListCommandExecute(this.WatchListController.NewWatchedAddress, null),
                        () => this.WatchListController != null && this.WatchListController.AddNewObjectToWatchListCommandCanExecute(this.WatchListController.NewWatchedAddress));
                }

                return _addNewObjectToWatchListCommand;
            }
        }

        ICommand _insertNewObjectInWatchListCommand;
        public ICommand InsertNewObjectInWatchListCommand
        {
            get
            {
                if (_insertNewObjectInWatchListCommand == null)
                {
                    // Makes the same controller call as the add command but passes the selected
                    // row's entity as the second argument, so can-execute also requires a selected
                    // row.
                    _insertNewObjectInWatchListCommand = new RelayCommand(
                        () => this.WatchListController.AddNewObjectToWatchListCommandExecute(this.WatchListController.NewWatchedAddress, this.WatchListController.SelectedWatchedObject.WatchListItemEntity),
                        () => this.WatchListController != null && this.WatchListController.SelectedWatchedObject != null && this.WatchListController.AddNewObjectToWatchListCommandCanExecute(this.WatchListController.NewWatchedAddress));
                }

                return _insertNewObjectInWatchListCommand;
            }
        }

        ICommand _removeObjectFromWatchListCommand;
        public ICommand RemoveObjectFromWatchListCommand
        {
            get
            {
                if (_removeObjectFromWatchListCommand == null)
                {
                    // With a multi-row selection, all selected entities are removed in one call;
                    // otherwise only SelectedWatchedObject is removed. Afterwards the selection
                    // moves to the first remaining item, or to null when the list is now empty.
                    _removeObjectFromWatchListCommand = new RelayCommand(
                        () =>
                        {
                            if (this.WatchListController.SelectedWatchedObjects != null
                                && this.WatchListController.SelectedWatchedObjects.Any())
                            {
                                this.WatchListController.RemoveObjectsFromWatchList(
                                    this.WatchListController.SelectedWatchedObjects
                                        .Select(w => w.WatchListItemEntity)
                                        .ToList());
                            }
                            else if (this.WatchListController.SelectedWatchedObject != null)
                            {
                                this.WatchListController.RemoveObjectFromWatchListCommandExecute(this.WatchListController.SelectedWatchedObject.WatchListItemEntity);
                            }

                            this.WatchListController.SelectedWatchedObject = this.WatchListController.SelectedWatchList.WatchListItemsViewModel.FirstOrDefault();
                        },
                        () => this.WatchListController != null && this.WatchListController.SelectedWatchedObject != null && this.WatchListController.RemoveObjectFromWatchListCommandCanExecute(this.WatchListController.SelectedWatchedObject.WatchListItemEntity));
                }

                return _removeObjectFromWatchListCommand;
            }
        }

        private ICommand _selectValueRepresentationCommand;
        public ICommand SelectValueRepresentationCommand
        {
            get
            {
                // The parameter is the representation to apply. With more than one selected row,
                // only rows whose PLC object type the converter reports Visible for that
                // representation are changed, so a type it does not apply to is skipped. A single
                // selected row is set without that check.
                return _selectValueRepresentationCommand ??
                    (_selectValueRepresentationCommand = new RelayCommand<ValueRepresentationTypeEnum>(
                        parameter =>
                        {
                            if (WatchListController.SelectedWatchedObjects != null && WatchListController.SelectedWatchedObjects.Count > 1)
                            {
                                var plcTypeToVisibilityConverter = new PlcObjectTypeToVisibilityConverter();
                                foreach (var watchlistItem in WatchListController.SelectedWatchedObjects)
                                {
                                    var visibility = (Visibility)plcTypeToVisibilityConverter.Convert(watchlistItem.Type, typeof(Visibility), parameter, System.Globalization.CultureInfo.CurrentCulture);
                                    if (visibility == Visibility.Visible && watchlistItem.ValueRepresentation != parameter)
                                    {
                                        watchlistItem.ValueRepresentation = parameter;
                                    }
                                }
                            }
                            else if (WatchListController.SelectedWatchedObject != null)
                            {
                                WatchListController.SelectedWatchedObject.ValueRepresentation = parameter;
                            }
                        }, parameter =>
                        {
                            if (WatchListController == null)
                            {
                                return false;
                            }

                            // With several rows selected, the command is enabled when at least one
                            // applicable row differs from the parameter. For example, with three
                            // selected rows of which two apply and both already use the parameter,
                            // the result is false.
                            if (WatchListController.SelectedWatchedObjects != null && WatchListController.SelectedWatchedObjects.Count > 1)
                            {
                                var plcTypeToVisibilityConverter = new PlcObjectTypeToVisibilityConverter();
                                var watchlistItemVisibilityList = new List<WatchListItemViewModel>();
                                foreach (var watchlistItem in WatchListController.SelectedWatchedObjects)
                                {
                                    var visibility = (Visibility)plcTypeToVisibilityConverter.Convert(watchlistItem.Type, typeof(Visibility), parameter, System.Globalization.CultureInfo.CurrentCulture);
                                    if (visibility == Visibility.Visible)
                                    {
                                        watchlistItemVisibilityList.Add(watchlistItem);
                                    }
                                }

                                if (watchlistItemVisibilityList.Any(w => w.ValueRepresentation != parameter))
                                {
                                    return true;
                                }

                                return false;
                            }

                            return WatchListController.SelectedWatchedObject != null && WatchListController.SelectedWatchedObject.ValueRepresentation != parameter;
                        }));
            }
        }

        private ICommand _searchCrossRefFromGridsCommand;
        public ICommand SearchCrossRefFromGridsCommand
        {
            get
            {
                // Execute and can-execute both resolve the program workspace controller from the
                // service locator on every call. They cast it to ProgramWorkspacePresenter to read
                // SearchText, which OnContextMenuOpening fills from the clicked cell. Can-execute
                // also requires a selection list holding at most one item.
                return _searchCrossRefFromGridsCommand ??
                    (_searchCrossRefFromGridsCommand = new RelayCommand(
                        () => ServiceLocator.Current.GetInstance<IProgramWorkspaceController>().ShowCrossRefFromGridsCommandExecute(((ProgramWorkspacePresenter)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>()).SearchText),
                        () => ServiceLocator.Current.GetInstance<IProgramWorkspaceController>().ShowCrossRefFromGridsCommandCanExecute(((ProgramWorkspacePresenter)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>()).SearchText) &&
                        this.WatchListController != null &&
                        this.WatchListController.SelectedWatchedObjects != null &&
                        !(this.WatchListController.SelectedWatchedObjects.Count > 1)));
            }
        }

        /// <summary>
        /// Built in code by InitializeSuggestionPopup; both stay null until the control loads with
        /// a controller present.
        /// </summary>
        private Popup _suggestionsPopup;
        private ListBox _suggestionsList;

        public WatchListDataGrid()
            : base()
        {
            this.InitializeComponent();

            var gridColumnResizeHelper = new GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(dataGrid, new List<int> { 6 });
            // A cell enters edit mode on the begin-edit command or on a click on the cell that is
            // already current, not on the first click that makes it current.
            dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;

            // Subscriptions and the monitored set are handled in Loaded and Unloaded, so they
            // follow the control's presence in the visual tree rather than its object lifetime.
            this.Loaded += OnLoaded;
            this.Unloaded += OnUnloaded;
        }

        /// <summary>
        /// Prepares a cross-reference search before the context menu shows. It walks up the visual
        /// tree from the clicked element to the enclosing DataCell and, for the Expression or
        /// BaseObject.Symbol column, copies the cell content into the presenter's SearchText. A
        /// click outside any cell, or on another column, leaves SearchText unchanged.
        /// </summary>
        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var border = sender as FrameworkElement;
            if (border != null
                && border.ContextMenu != null)
            {
                // get the programWorkspacePresenter from the dataGrid DataContext
                // DataContext of WatchListUserControl is the programWorkspacePresenter containing it
                var programWorkspacePresenter = (ProgramWorkspacePresenter)dataGrid.DataContext;
                if (programWorkspacePresenter != null)
                {
                    // Find the DataCell from the EventArgs of right click
                    var currentElement = (DependencyObject)e.OriginalSource;
                    while (currentElement != null && !(currentElement is DataCell))
                    {
                        currentElement = VisualTreeHelper.GetParent(currentElement);
                    }

                    if (currentElement != null)
                    {
                        var dataCell = currentElement as DataCell;

                        // If the context menu is for Expression or Symbol, put its value as the SearchText automatically
                        if (dataCell.FieldName.Equals("Expression")
                                || dataCell.FieldName.Equals("BaseObject.Symbol"))
                        {
                            programWorkspacePresenter.SearchText = Convert.ToString(dataCell.Content);
                        }
                    }
                }
            }
        }

        #region Event Handlers

        /// <summary>
        /// Unsubscribe runs before Subscribe so that loading again after an unload, or after the
        /// controller-change callback has already subscribed, does not add a second handler. The
        /// monitored set is refreshed at Loaded priority, after layout, so GetVisibleObjects finds
        /// the realized rows.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            InitializeSuggestionPopup();

            Unsubscribe();
            Subscribe();

            this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(UpdateAnimationTableObjects));
        }

        /// <summary>
        /// The queued work runs after this handler returns. For a static controller it then either
        /// clears the stored expressions when the PLC is not synchronized, or removes every
        /// expression this watch list monitors from the PLC.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(
                DispatcherPriority.Loaded,
                new Action(() =>
                {
                    UpdateAnimationTableObjects();

                    // stop the monitoring if the user is not synchronized
                    if (this.WatchListController != null && this.WatchListController.IsStaticController)
                    {
                        if (!this.WatchListController.ApplicationContext.IsSyncWithPlc)
                        {
                            WatchListHelper.Instance.CleanWatchlistExpressions(this.WatchListController);
                        }
                        else
                        {
                            WatchListHelper.Instance.DynamicallyRemoveAnimationTableObjects(this.WatchListController, WatchListHelper.Instance.GetMonitoredExpressionsInWatchList(this.WatchListController));
                        }
                    }
            }));

            // Runs before the queued work above; that work reads WatchListController directly, so
            // it does not depend on the handlers removed here.
            Unsubscribe();
        }

        /// <summary>
        /// Commits the grid edit as soon as a combo box in a cell picks a new item: exactly one
        /// item replaced by exactly one, and the added item is the current selection. If EndEdit
        /// throws, the edit is cancelled instead, and an exception from that is caught and ignored.
        /// </summary>
        private void ForceComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null && e.AddedItems != null && e.RemovedItems != null && e.AddedItems.Count == 1 && e.RemovedItems.Count == 1 && e.AddedItems[0] == comboBox.SelectedItem)
            {
                try
                {
                    dataGrid.EndEdit();
                }
                catch
                {
                    try
                    {
                        dataGrid.CancelEdit();
                    }
                    catch
                    {
                    }
                }
            }
        }



        /// <summary>
        /// A SelectedWatchList change schedules a refresh of the monitored set. A
        /// SelectedWatchedObjects change copies the controller's selection into the grid. A
        /// Suggestions change opens the popup when there are suggestions and closes it when there
        /// are none.
        /// </summary>
        private void OnWatchListControllerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var controller = sender as WatchListController;
            if (controller != null)
            {
                if (e.PropertyName == "SelectedWatchList")
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(UpdateAnimationTableObjects));
                }
                else if (e.PropertyName == "SelectedWatchedObjects")
                {
                    // The grid handler is detached while the grid selection is rewritten.
                    // Otherwise OnDataGridSelectionChanged would clear the controller list this
                    // loop is reading.
                    this.dataGrid.SelectionChanged -= OnDataGridSelectionChanged;
                    this.dataGrid.SelectedItems.Clear();
                    foreach (var watchedObject in controller.SelectedWatchedObjects)
                    {
                        this.dataGrid.SelectedItems.Add(watchedObject);
                    }

                    this.dataGrid.SelectionChanged += OnDataGridSelectionChanged;
                }
                else if (e.PropertyName == "Suggestions"
                    && _suggestionsPopup != null)
                {
                    _suggestionsPopup.IsOpen = controller.Suggestions.Any();
                }
            }
        }

        /// <summary>
        /// Handles the grid-to-controller direction: the controller's list is rebuilt from the
        /// grid's selected items, in grid order.
        /// </summary>
        private void OnDataGridSelectionChanged(object sender, DataGridSelectionChangedEventArgs e)
        {
            if (this.WatchListController != null)
            {
                this.WatchListController.SelectedWatchedObjects.Clear();
                foreach (WatchListItemViewModel item in dataGrid.SelectedItems)
                {
                    this.WatchListController.SelectedWatchedObjects.Add(item);
                }
            }
        }

        /// <summary>
        /// Scrolling realizes different rows, so the monitored set is recomputed on each scroll
        /// change.
        /// </summary>
        private void OnDataGridScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            UpdateAnimationTableObjects();
        }

        #endregion

        #region Suggestion Popup Management

        /// <summary>
        /// Puts the clicked suggestion's text into the text box with the caret at the end, closes
        /// the popup and returns focus. The click is marked handled even when no item is selected.
        /// </summary>
        private void OnSuggestionsListMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_suggestionsList.SelectedItem != null)
            {
                tbx.Text = _suggestionsList.SelectedItem.ToString();
                tbx.CaretIndex = tbx.Text.Length;

                if (_suggestionsPopup != null)
                {
                    _suggestionsPopup.IsOpen = false;
                }

                tbx.Focus();
            }

            e.Handled = true;
        }

        /// <summary>
        /// Return or Tab accept the highlighted suggestion, if any, and close the popup. Escape,
        /// Backspace or Delete close it without changing the text. Both cases return focus to the
        /// text box, and other keys such as the arrows fall through to the list for navigation.
        /// </summary>
        private void OnSuggestionsListPreviewKeyDown(object sender, KeyEventArgs e)
        {
            var key = e.Key;
            if (key == Key.Return
                || key == Key.Tab)
            {
                if (_suggestionsList.SelectedItem != null)
                {
                    tbx.Text = _suggestionsList.SelectedItem.ToString();
                    tbx.CaretIndex = tbx.Text.Length;
                }

                if (_suggestionsPopup != null)
                {
                    _suggestionsPopup.IsOpen = false;
                }

                tbx.Focus();
                e.Handled = true;
            }
            else if (key == Key.Escape
                || key == Key.Back
                || key == Key.Delete)
            {
                if (_suggestionsPopup != null)
                {
                    _suggestionsPopup.IsOpen = false;
                }

                tbx.Focus();
                e.Handled = true;
            }
        }

        #endregion

        /// <summary>
        /// Collects expressions from the DataRow elements present in the visual tree. With a
        /// virtualizing grid these are the realized rows, not the whole list, and rows whose item
        /// cannot be added to the scan list are skipped.
        /// </summary>
        private IEnumerable<string> GetVisibleObjects()
        {
            var result = new List<string>();

            foreach (var row in TreeHelper.FindVisualChildren<DataRow>(dataGrid))
            {
                var watchListItem = row.DataContext as WatchListItemViewModel;
                if (watchListItem != null && watchListItem.CanAddToScanList)
                {
                    result.Add(watchListItem.Expression);
                }
            }

            return result;
        }

        /// <summary>
        /// When the PLC is not synchronized, the expressions are only stored. When it is
        /// synchronized, the change is applied as a difference. For example, with monitored {A, B,
        /// C} and visible {B, C, D}, A is removed, D is added, and B and C are left untouched.
        /// </summary>
        private void UpdateAnimationTableObjects()
        {
            if (this.WatchListController == null)
            {
                return;
            }

            var expressions = GetVisibleObjects();

            if (!this.WatchListController.ApplicationContext.IsSyncWithPlc)
            {
                WatchListHelper.Instance.StoreWatchlistExpressions(this.WatchListController, expressions);
                return;
            }

            var monitoredExpressions = WatchListHelper.Instance.GetMonitoredExpressionsInWatchList(this.WatchListController).ToList();
            var expressionsToRemove = monitoredExpressions.Except(expressions);
            // Except yields distinct values, so an expression shown in two visible rows is added
            // once.
            var expressionsToAdd = expressions.Except(monitoredExpressions);

            WatchListHelper.Instance.DynamicallyRemoveAnimationTableObjects(this.WatchListController, expressionsToRemove);
            WatchListHelper.Instance.DynamicallyAddAnimationTableObjects(this.WatchListController, expressionsToAdd);
        }

        /// <summary>
        /// Builds the popup once, and only when a controller is present. If the controller arrives
        /// after loading, the popup stays null until the next Loaded; the null checks in the
        /// handlers cover that case.
        /// </summary>
        private void InitializeSuggestionPopup()
        {
            if (_suggestionsPopup == null
                && this.WatchListController != null)
            {
                _suggestionsPopup = new Popup
                {
                    StaysOpen = false,
                    IsOpen = false,
                    AllowsTransparency = true,
                };

                // The popup is placed relative to the text box tbx through a binding on
                // PlacementTarget.
                _suggestionsPopup.SetBinding(Popup.PlacementTargetProperty, new System.Windows.Data.Binding
                {
                    Source = this.tbx
                });

                var border = new Border
                {
                    CornerRadius = new CornerRadius(5),
                    Padding = new Thickness(1),
                    MaxHeight = 200,
                    HorizontalAlignment = HorizontalAlignment.Right,
                    VerticalAlignment = VerticalAlignment.Stretch
                };

                _suggestionsList = new ListBox
                {
                    FontWeight = FontWeights.Normal,
                    IsTabStop = false,
                };

                _suggestionsList.ItemTemplate = (DataTemplate)this.FindResource("SuggestionItemTemplate");

                // The list is bound to the Suggestions collection of the controller present at
                // build time. Because the popup is not rebuilt, a later controller replacement
                // does not rebind it.
                var binding = new System.Windows.Data.Binding
                {
                    Source = this.WatchListController.Suggestions,
                };
                _suggestionsList.SetBinding(ListBox.ItemsSourceProperty, binding);

                border.Child = _suggestionsList;
                _suggestionsPopup.Child = border;

                _suggestionsList.MouseLeftButtonUp += OnSuggestionsListMouseLeftButtonUp;
                _suggestionsList.PreviewKeyDown += OnSuggestionsListPreviewKeyDown;
            }
        }

        /// <summary>
        /// The inverse of Subscribe: the grid and controller handlers are removed and AttachedView
        /// is cleared. Removing a handler that was never added has no effect, so this can be called
        /// freely before Subscribe.
        /// </summary>
        private void Unsubscribe()
        {
            this.dataGrid.SelectionChanged -= OnDataGridSelectionChanged;

            if (this.WatchListController != null)
            {
                this.WatchListController.PropertyChanged -= OnWatchListControllerPropertyChanged;
                this.WatchListController.AttachedView = null;
            }
        }

        /// <summary>
        /// Besides wiring both selection directions, this sets AttachedView so the controller can
        /// reach this control through IWatchListView.
        /// </summary>
        private void Subscribe()
        {
            this.dataGrid.SelectionChanged += OnDataGridSelectionChanged;

            if (this.WatchListController != null)
            {
                this.WatchListController.PropertyChanged += OnWatchListControllerPropertyChanged;
                this.WatchListController.AttachedView = this;
            }
        }

        /// <summary>
        /// Message and title arrive as resource keys and are resolved with
        /// ResourceManager.GetString in the current UI culture. The dialog is then shown with this
        /// control passed to DialogBoxHelper.Ask.
        /// </summary>
        public UserNotification.QuestionResponses Ask(string message, string title, UserNotification.InformationLevel level, UserNotification.QuestionResponses possibleResponses)
        {
            var traceTitle = LocalizationResources.ResourceManager.GetString(title);
            var traceMessage = LocalizationResources.ResourceManager.GetString(message);
            return DialogBoxHelper.Ask(traceMessage, traceTitle, possibleResponses, this);
        }

        /// <summary>
        /// Closing the trace window here raises the same Closing and Closed handlers as a user
        /// close, so the export prompt and the tracing release still take place.
        /// </summary>
        public void Close()
        {
            if (_traceViewPopupWindows != null)
            {
                _traceViewPopupWindows.Close();
            }
        }

        /// <summary>
        /// Only sets the open trace window's state to Normal; it does nothing when no trace window
        /// is open.
        /// </summary>
        public void OpenTraceView()
        {
            if (_traceViewPopupWindows != null)
            {
                _traceViewPopupWindows.WindowState = WindowState.Normal;
            }
        }

        /// <summary>
        /// Down or Up selects the first suggestion and moves focus into the list, but only when the
        /// list has items and none is selected yet. Return, Escape or Tab close an open popup. The
        /// event is never marked handled, so the text box still processes the key.
        /// </summary>
        private void OnTbxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            Key key = e.Key;
            if (key != Key.Return
                && key != Key.Escape
                && key != Key.Tab)
            {
                if (key == Key.Down
                    || key == Key.Up)
                {
                    // The suggestion list may not exist yet when the controller was bound after
                    // OnLoaded.
                    if (_suggestionsList != null
                        && _suggestionsList.Items.Count > 0
                        && _suggestionsList.SelectedIndex == -1)
                    {
                        _suggestionsList.SelectedIndex = 0;

                        _suggestionsList.Focus();
                    }
                }
            }
            else
            {
                if (_suggestionsPopup != null
                    && _suggestionsPopup.IsOpen)
                {
                    // Return, Escape or Tab: close the popup
                    _suggestionsPopup.IsOpen = false;
                }
            }
        }
    }
}
