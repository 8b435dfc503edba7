namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Entities.Program;
    using Microsoft.Practices.ServiceLocation;
    using JaldeMex.CustomerSoftware.Pace.CSGridControl;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Pto;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
    using JaldeMex.Automation.SoMachineBasic.Entities;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
    using Xceed.Wpf.DataGrid;

    #endregion

    /// <summary>
    /// Behavior that sets the grid rows and cells read only depending on the online state
    /// </summary>
    public class OnlineGridModificationBehaviour
    {
        #region Variables

        /// <summary>
        /// All state is static, so only the most recently attached grid is tracked; attaching the
        /// property to a second grid redirects every handler to that grid.
        /// </summary>
        private static GridControl _gridControl;
        private static ScrollViewer _scrollViewer;
        private static ProgramTreeItemType _selectedProgramTreeItemType;

        private static readonly IProgramWorkspaceController ProgramWorkspaceController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
        private static readonly ProjectDescriptor CurrentProject = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject;
        private static readonly IApplicationContext ApplicationContext = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().ApplicationContext;

        private static readonly SolidColorBrush ErrorBackground = new SolidColorBrush(new Color {A = 255, R = 255, G = 0, B = 0}); //FF0000

        // Theme dependent colors
        private static readonly SolidColorBrush LockedForeground = Application.Current.TryFindResource("SEColor_SpecificGridRowLockedForeground") as SolidColorBrush;
        private static readonly SolidColorBrush LockedBackground = Application.Current.TryFindResource("SEColor_SpecificGridRowLocked") as SolidColorBrush;

        private static readonly SolidColorBrush BaseForeground = Application.Current.TryFindResource("SEColor_SpecificGridRowBaseForeground") as SolidColorBrush;
        private static readonly SolidColorBrush BaseBackground = Application.Current.TryFindResource("SEColor_SpecificGridRowBase") as SolidColorBrush;

        private static readonly SolidColorBrush SelectionForeground = Application.Current.TryFindResource("SEColor_SpecificGridRowSelectedForeground") as SolidColorBrush;
        private static readonly LinearGradientBrush SelectionBackground = Application.Current.TryFindResource("SEColor_SpecificGridRowSelected") as LinearGradientBrush;

        #endregion

        #region Dependency properties registration

        // Using a DependencyProperty as the backing store for ProgramTreeItemType.
        public static readonly DependencyProperty ProgramTreeItemTypeProperty =
            DependencyProperty.RegisterAttached("ProgramTreeItemType", typeof(ProgramTreeItemType), typeof(OnlineGridModificationBehaviour), new UIPropertyMetadata(ProgramTreeItemType.NotRelevant, OnPropertyChangedCallback));

        #endregion

        #region Dependency properties accessors

        /// <summary>
        /// Gets the program tree item type of a Control
        /// </summary>
        /// <param name="obj">parent control</param>
        /// <returns>value of ProgramTreeItemTypeProperty</returns>
        public static ProgramTreeItemType GetProgramTreeItemType(DependencyObject obj)
        {
            return (ProgramTreeItemType)obj.GetValue(ProgramTreeItemTypeProperty);
        }

        /// <summary>
        /// Sets the program tree item type of a Control
        /// </summary>
        /// <param name="obj">parent Control</param>
        /// <param name="value">ProgramTreeItemTypeProperty value</param>
        public static void SetProgramTreeItemType(DependencyObject obj, ProgramTreeItemType value)
        {
            obj.SetValue(ProgramTreeItemTypeProperty, value);
        }

        #endregion

        #region Dependency properties event handlers

        /// <summary>
        /// Property Changed Callback => Called when the ProgramTreeItemTypeProperty property is changed
        /// </summary>
        /// <param name="d">The parent that contains our property</param>
        /// <param name="e">Event arguments</param>
        private static void OnPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (d as GridControl);
            if (grid != null)
            {
                // Each change to the property adds Loaded and Unloaded handlers again, so setting
                // it more than once on a grid makes them run more than once.
                _gridControl = grid;

                // When the grid is loaded
                _gridControl.Loaded += GridOnLoaded;

                // When the grid is unloaded
                _gridControl.Unloaded += GridOnUnloaded;

                // Save this in a local variable for future use
                _selectedProgramTreeItemType = GetProgramTreeItemType(_gridControl);
            }
        }

        /// <summary>
        /// Grid loaded event handler
        /// </summary>
        /// <param name="sender">Parent sender</param>
        /// <param name="e">Event arguments</param>
        private static void GridOnLoaded(object sender, RoutedEventArgs e)
        {
            if (_gridControl != null)
            {
                // Events suscription
                _gridControl.IsVisibleChanged += GridControlOnIsVisibleChanged;
                _gridControl.SelectionChanged += GridControlOnSelectionChanged;
                _gridControl.ItemsSourceChangeCompleted += GridControlOnItemsSourceChangeCompleted;

                // The grid template must contain a ScrollViewer named PART_ScrollViewer; without
                // it loading throws.
                _scrollViewer = _gridControl.Template.FindName("PART_ScrollViewer", _gridControl) as ScrollViewer;
                if (_scrollViewer == null)
                {
                    throw new ArgumentException("_scrollViewer");
                }

                // Get ScrollViewer from the grid needed to know the vertical offset position
                _scrollViewer.ScrollChanged += OnScrollChanged;

                // SoMachineBasic Events Subscription
                CurrentProject.PropertyChanged += CurrentProjectOnPropertyChanged;
                ApplicationContext.PropertyChanged += ApplicationContextOnPropertyChanged;
                ProgramWorkspaceController.PropertyChanged += ProgramWorkspaceControllerOnPropertyChanged;
                // Subscriptions to shared services are paired with removals in GridOnUnloaded; a
                // Loaded event without an Unloaded event in between adds them twice.
                ProgramWorkspaceController.MemoryObjectRepresentation.PropertyChanged += MemoryObjectRepresentationOnPropertyChanged;

                // Selected Pou if it's an ILLadder
                var illadderController = ProgramWorkspaceController.SelectedPouController as IlLadderController;
                if (illadderController != null)
                {
                    illadderController.PropertyChanged += IlLadderControllerOnPropertyChanged;
                    if (illadderController.SelectedRung != null)
                    {
                        // The selected rung's view model is watched so that pending rung changes
                        // trigger a new analysis.
                        illadderController.SelectedRung.RungViewModel.PropertyChanged += OnRungViewModelPropertyChanged;
                    }
                }

                GridAnalysis();
            }
        }

        /// <summary>
        /// Grid item source changed event handler
        /// </summary>
        /// <param name="sender">Parent sender</param>
        /// <param name="eventArgs">Event arguments</param>
        private static void GridControlOnItemsSourceChangeCompleted(object sender, EventArgs eventArgs)
        {
            // When the scroll is at the end we need to call the force of analysis
            if (_scrollViewer.VerticalOffset == 0 && _scrollViewer.ScrollableHeight == _scrollViewer.VerticalOffset)
            {
                GridAnalysis(true);
            }
            else
            {
                GridAnalysis(_scrollViewer.VerticalOffset == 0, _scrollViewer.ScrollableHeight == _scrollViewer.VerticalOffset);
            }
        }

        /// <summary>
        /// Property Changed on the application context
        /// </summary>
        /// <param name="sender">the object that sent the event</param>
        /// <param name="e">Information about the property that changed</param>
        private static void ApplicationContextOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("IsConnected") ||
                e.PropertyName.Equals("OperationInProgress") ||
                e.PropertyName.Equals("CanEditProgram"))
            {
                // The analysis is deferred until the UI thread is idle
                System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new System.Action(GridAnalysisAction));
            }
        }

        /// <summary>
        /// Property Changed on the current project
        /// </summary>
        /// <param name="sender">the object that sent the event</param>
        /// <param name="e">Information about the property that changed</param>
        private static void CurrentProjectOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("ManagementLevel"))
            {
                // Management Level property changed
                GridAnalysis();
            }
        }

        /// <summary>
        /// Grid unloaded event handler
        /// </summary>
        /// <param name="sender">Parent sender</param>
        /// <param name="e">Event arguments</param>
        private static void GridOnUnloaded(object sender, RoutedEventArgs e)
        {
            if (_gridControl != null)
            {
                // Events unsubscription
                _gridControl.IsVisibleChanged -= GridControlOnIsVisibleChanged;
                _gridControl.SelectionChanged -= GridControlOnSelectionChanged;
                _gridControl.ItemsSourceChangeCompleted -= GridControlOnItemsSourceChangeCompleted;

                // Scroll viewer events unsubscription
                _scrollViewer.ScrollChanged -= OnScrollChanged;

                // SoMachineBasic Events Unsubscription
                ApplicationContext.PropertyChanged -= ApplicationContextOnPropertyChanged;
                CurrentProject.PropertyChanged -= CurrentProjectOnPropertyChanged;
                ProgramWorkspaceController.MemoryObjectRepresentation.PropertyChanged -= MemoryObjectRepresentationOnPropertyChanged;
                ProgramWorkspaceController.PropertyChanged -= ProgramWorkspaceControllerOnPropertyChanged;

                // Selected Pou if it's an ILLadder
                var illadderController = ProgramWorkspaceController.SelectedPouController as IlLadderController;
                if (illadderController != null)
                {
                    illadderController.PropertyChanged -= IlLadderControllerOnPropertyChanged;
                    if (illadderController.SelectedRung != null)
                    {
                        illadderController.SelectedRung.RungViewModel.PropertyChanged -= OnRungViewModelPropertyChanged;
                    }
                }

                // Remove the actual row style and switch back to the default unselected style
                UpdateRowStatus(_gridControl.SelectedItem as IDataConfigurationViewModel, false);
            }
        }

        /// <summary>
        /// Event handler for the grid visibility change
        /// </summary>
        /// <param name="sender">the object that sent the event</param>
        /// <param name="e">Information about the property that changed</param>
        private static void GridControlOnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_scrollViewer.VerticalOffset == 0 && _scrollViewer.ScrollableHeight == _scrollViewer.VerticalOffset)
            {
                // When the scroll is at the end we need to call the force of analysis
                GridAnalysis(true);
            }
            else
            {
                GridAnalysis(_scrollViewer.VerticalOffset == 0, _scrollViewer.ScrollableHeight == _scrollViewer.VerticalOffset);
            }
        }

        /// <summary>
        /// Event handler for the grid selection change
        /// </summary>
        /// <param name="sender">the object that sent the event</param>
        /// <param name="e">Information about the selection that changed</param>
        private static void GridControlOnSelectionChanged(object sender, DataGridSelectionChangedEventArgs e)
        {
            if (e.SelectionInfos.Any())
            {
                // As we have made the EnableRowMultiSelect = false => only one item in the lists below
                var selectionInfo = e.SelectionInfos[0];

                // Remove the actual row style and switch back to the default unselected style
                var removedItems = selectionInfo.RemovedItems;
                if (removedItems.Any())
                {
                    foreach (var item in removedItems)
                    {
                        UpdateRowStatus(item as IDataConfigurationViewModel, false);
                    }
                }

                // Select the new row style
                var addedItems = selectionInfo.AddedItems;
                if (addedItems.Any())
                {
                    foreach (var item in addedItems)
                    {
                        UpdateRowStatus(item as IDataConfigurationViewModel, true);
                    }
                }
            }
        }

        /// <summary>
        /// Event handler for edit begin or edit end
        /// </summary>
        /// <param name="sender">the object that sent the event</param>
        /// <param name="routedEventArgs">Information about the row to which to switch</param>
        private static void OnEditBeginOrEnd(object sender, RoutedEventArgs routedEventArgs)
        {
            var cell = sender as Cell;
            if (cell != null)
            {
                // Apply on the selected row
                ApplyCellSelection(cell.FindVisualAncestor<DataRow>(), false);
            }

            // The event is marked handled so it does not route further up the tree.
            routedEventArgs.Handled = true;
        }

        /// <summary>
        /// Event handler for PropertyChanged in the ScrollViewer
        /// </summary>
        /// <param name="sender">the object that sent the event</param>
        /// <param name="scrollChangedEventArgs">Information about the row to which to switch</param>
        private static void OnScrollChanged(object sender, ScrollChangedEventArgs scrollChangedEventArgs)
        {
            // Analyse the grid content. When you only want the start or the end of the Scrolling set gridAnalysis(true) or gridAnalysis(false, true)
            GridAnalysis(scrollChangedEventArgs.VerticalOffset == 0 && scrollChangedEventArgs.VerticalChange != 0, (_scrollViewer.ScrollableHeight == Math.Round(scrollChangedEventArgs.VerticalOffset)));
        }

        /// <summary>
        /// Event handler for PropertyChanged in the memory object representation
        /// </summary>
        /// <param name="sender">the object that sent the event</param>
        /// <param name="e">Information about the property that changed</param>
        private static void MemoryObjectRepresentationOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("MemoryTypePropertyChanging"))
            {
                // Memory type changing
                RefreshGridTrick(true);
            }
        }

        /// <summary>
        /// Event handler for PropertyChanged in the program workspace controller
        /// </summary>
        /// <param name="sender">the object that sent the event</param>
        /// <param name="e">Information about the property that changed</param>
        private static void ProgramWorkspaceControllerOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var programWorkspaceController = sender as IProgramWorkspaceController;
            if (programWorkspaceController != null)
            {
                if (e.PropertyName.Equals("IsLockedOrConnected"))
                {
                    // IsLockedOrConnected changed
                    GridAnalysis();
                }
                else if (e.PropertyName.Equals("SelectedPouControllerChanging") || e.PropertyName.Equals("SelectedPouController"))
                {
                    // SelectedPouController changing
                    if (e.PropertyName.Equals("SelectedPouControllerChanging"))
                    {
                        // On a Changing notification the controller still refers to the outgoing
                        // POU, so its handlers are detached here before the swap.
                        var illadderController = programWorkspaceController.SelectedPouController as IlLadderController;
                        if (illadderController != null)
                        {
                            illadderController.PropertyChanged -= IlLadderControllerOnPropertyChanged;
                            if (illadderController.SelectedRung != null)
                            {
                                illadderController.SelectedRung.RungViewModel.PropertyChanged -= OnRungViewModelPropertyChanged;
                            }
                        }
                    }
                    else if (e.PropertyName.Equals("SelectedPouController"))
                    {
                        // After the change the new POU controller and its selected rung are
                        // subscribed, matching the detach done on the Changing notification.
                        var illadderController = programWorkspaceController.SelectedPouController as IlLadderController;
                        if (illadderController != null)
                        {
                            illadderController.PropertyChanged += IlLadderControllerOnPropertyChanged;
                            if (illadderController.SelectedRung != null)
                            {
                                illadderController.SelectedRung.RungViewModel.PropertyChanged += OnRungViewModelPropertyChanged;
                            }
                        }
                    }

                    GridAnalysis();
                }
                else if (e.PropertyName.Equals("AllDataObjectsVmChanging") || e.PropertyName.Equals("AllDataObjectsVm"))
                {
                    // AllDataObjectsVm changing or changed => subscribe or unsubscribe from the data view models changes
                    if (e.PropertyName.Equals("AllDataObjectsVmChanging"))
                    {
                        // Handlers are removed from the old collection before it is replaced and
                        // added to the new one afterwards, so no view model keeps a duplicate
                        // handler.
                        foreach (var datum in programWorkspaceController.AllDataObjectsVm)
                        {
                            datum.PropertyChanged -= DataConfigurationViewModelOnPropertyChanged;
                        }
                    }
                    else if (e.PropertyName.Equals("AllDataObjectsVm"))
                    {
                        foreach (var datum in programWorkspaceController.AllDataObjectsVm)
                        {
                            datum.PropertyChanged += DataConfigurationViewModelOnPropertyChanged;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Event handler for PropertyChanged in a data configuration view model
        /// </summary>
        /// <param name="sender">the object that sent the event</param>
        /// <param name="e">Information about the property that changed</param>
        private static void DataConfigurationViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Event handler for illadder controller PropertyChanged event
        /// </summary>
        /// <param name="sender">the object that sent the event</param>
        /// <param name="e">Information about the property that changed</param>
        private static void IlLadderControllerOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var illadderController = sender as IlLadderController;
            if (illadderController != null)
            {
                if (e.PropertyName.Equals("SelectedRungChanging") ||
                    e.PropertyName.Equals("SelectedRung"))
                {
                    // SelectedRung changing
                    if (e.PropertyName.Equals("SelectedRungChanging"))
                    {
                        // On a Changing notification SelectedRung is still the old rung, so its
                        // view model handler is removed before the rung is replaced.
                        if (illadderController.SelectedRung != null)
                        {
                            illadderController.SelectedRung.RungViewModel.PropertyChanged -= OnRungViewModelPropertyChanged;
                        }
                    }
                    else
                    {
                        if (e.PropertyName.Equals("SelectedRung") && illadderController.SelectedRung != null)
                        {
                            illadderController.SelectedRung.RungViewModel.PropertyChanged += OnRungViewModelPropertyChanged;
                        }
                    }

                    GridAnalysis();
                }
            }
        }

        /// <summary>
        /// Event handler for rung view model PropertyChanged event
        /// </summary>
        /// <param name="sender">the object that sent the event</param>
        /// <param name="e">Information about the property that changed</param>
        private static void OnRungViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var rungViewModel = sender as RungViewModel;
            if (rungViewModel != null && e.PropertyName.Equals("HasPendingChanges"))
            {
                GridAnalysis();
            }
        }


        #endregion

        #region Methods

        private static void RefreshGridTrick(bool down)
        {
            if (down)
            {
                _scrollViewer.LineDown();
            }
            else
            {
                _scrollViewer.LineUp();
            }
        }

        /// <summary>
        /// Reset the grid read only status set during a previous analysis
        /// </summary>
        private static void ResetPreviousAnalysis()
        {
            UnsetReadonlyGrid(_gridControl);
        }

        /// <summary>
        /// Grid analysis action
        /// </summary>
        private static void GridAnalysisAction()
        {
            // When the scroll is at the end we need to call the force of analysis
            if (_scrollViewer.VerticalOffset == 0 && _scrollViewer.ScrollableHeight == _scrollViewer.VerticalOffset)
            {
                GridAnalysis(true);
            }
            else
            {
                GridAnalysis(_scrollViewer.VerticalOffset == 0, _scrollViewer.ScrollableHeight == _scrollViewer.VerticalOffset);
            }
        }

        /// <summary>
        /// Analyze the grid to see if the behavior is activated, if so, we must set the read only mode to all items that are not set to the read only mode
        /// </summary>
        /// <param name="startOfScrollviewer">Is the vertical offset at the start of the scrollviewer?</param>
        /// <param name="endOfScrollviewer">Is the vertical offset at the end of the scrollviewer?</param>
        private static void GridAnalysis(bool startOfScrollviewer = false, bool endOfScrollviewer = false)
        {
            // Only realised DataRow visuals are walked later, so the first or last item is brought
            // into view to realise the rows at that end.
            if (endOfScrollviewer)
            {
                // If the end of grid is reached, then we bring it to the last item so that all the elements are available
                if (_gridControl.Items.Count > 0)
                {
                    _gridControl.BringItemIntoView(_gridControl.Items[_gridControl.Items.Count - 1]);
                }
            }
            else if (startOfScrollviewer)
            {
                // If the start of grid is reached, then we bring it to the first item so that all the elements are available
                if (_gridControl.Items.Count > 0)
                {
                    _gridControl.BringItemIntoView(_gridControl.Items[0]);
                }
            }

            // An operation in progress is handled like a connection: previous read-only marks are
            // cleared, then applied again from the current state.
            if (ProgramWorkspaceController.IsLockedOrConnected || ApplicationContext.OperationInProgress)
            {
                // Reset comes first so that cells left read-only by an earlier analysis do not
                // stay locked when the allowed set has grown.
                ResetPreviousAnalysis();

                // When configuration changes can be sent online, only cells outside the allowed
                // lists become read-only; otherwise every row is locked.
                if (ProgramWorkspaceController.CanSendConfigurationModificationOnline())
                {
                    // Grid in real time dialog mode (Grid elements that are editable)
                    if (endOfScrollviewer)
                    {
                        // At a scroll boundary, rows brought into view above are not realised yet,
                        // so the work waits until the dispatcher is idle to reach the new row
                        // containers.
                        System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new System.Action(SetRowReadOnly), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                    }
                    else if (startOfScrollviewer)
                    {
                        System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new System.Action(SetRowReadOnly), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                    }
                    else
                    {
                        SetRowReadOnly();
                    }
                }
                else
                {
                    // The grid has to be totally read only
                    if (endOfScrollviewer)
                    {
                        System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new System.Action<GridControl>(SetReadonlyGrid), System.Windows.Threading.DispatcherPriority.ApplicationIdle, _gridControl);
                    }
                    else if (startOfScrollviewer)
                    {
                        System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new System.Action<GridControl>(SetReadonlyGrid), System.Windows.Threading.DispatcherPriority.ApplicationIdle, _gridControl);
                    }
                    else
                    {
                        SetReadonlyGrid(_gridControl);
                    }
                }
            }
            else
            {
                if (endOfScrollviewer)
                {
                    System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new System.Action<GridControl>(UnsetReadonlyGrid), System.Windows.Threading.DispatcherPriority.ApplicationIdle, _gridControl);
                }
                else if (startOfScrollviewer)
                {
                    System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new System.Action<GridControl>(UnsetReadonlyGrid), System.Windows.Threading.DispatcherPriority.ApplicationIdle, _gridControl);
                }
                else
                {
                    UnsetReadonlyGrid(_gridControl);
                }
            }
        }

        /// <summary>
        /// Select all rows and mark some editcell only as editable
        /// </summary>
        private static void SetRowReadOnly()
        {
            // Only rows currently realised in the visual tree are processed; rows that scroll in
            // later are handled by the scroll handler calling GridAnalysis again.
            foreach (var row in _gridControl.FindVisualChildren<DataRow>())
            {
                var rowDataContextFb = row.DataContext as FbPtoViewModelBase;
                // A read-only PTO function block row gets only the metadata fields, with no
                // configuration fields, even if its type would allow them.
                if (rowDataContextFb != null && rowDataContextFb.IsReadOnly)
                {
                    // Rows that use a FB that is used by a scheduler/event task or PTO configure in motion mode
                    var allowedCellsFb = new List<string>();
                    allowedCellsFb.AddRange(GetEditableMetadataPropertiesInOnlineMode());

                    foreach (DataCell cell in row.FindVisualChildren<DataCell>())
                    {
                        SetReadonlyCell(cell, rowDataContextFb, allowedCellsFb);
                    }
                }
                else
                {
                    var rowDataContext = row.DataContext as IDataConfigurationViewModel;
                    if (rowDataContext != null)
                    {
                        // Standard case
                        var allowedCells = new List<string>();
                        allowedCells.AddRange(OnlineGridModificationBehaviour.GetEditableConfigurationPropertiesInOnlineMode(_selectedProgramTreeItemType, rowDataContext));
                        allowedCells.AddRange(GetEditableMetadataPropertiesInOnlineMode());

                        foreach (DataCell cell in row.FindVisualChildren<DataCell>())
                        {
                            SetReadonlyCell(cell, rowDataContext, allowedCells);
                        }
                    }
                }
            }

            // Applying the read-only styles resets the selected row to the default colours, so the
            // selection style is applied again afterwards.
            UpdateRowStatus(_gridControl.SelectedItem as IDataConfigurationViewModel, true);
        }

        /// <summary>
        /// Update the row (dataContext) to set its style as selected or not based on the isSelected parameter
        /// </summary>
        /// <param name="item">the item to update</param>
        /// <param name="isSelected">Is the item selected?</param>
        private static void UpdateRowStatus(IDataConfigurationViewModel item, bool isSelected)
        {
            if (item != null)
            {
                // Get the item address because the item state might change in between
                string itemAddress = item.BaseObject.Address;

                // Find the item that is selected
                foreach (var row in _gridControl.FindVisualChildren<DataRow>())
                {
                    var dataContext = row.DataContext as IDataConfigurationViewModel;
                    // Every realised row with the same address is restyled, not only the first
                    // one.
                    if (dataContext != null && dataContext.BaseObject.Address == itemAddress)
                    {
                        // Apply the row selected or unselected style
                        if (isSelected)
                        {
                            ApplyCellSelection(row, true);
                        }
                        else
                        {
                            // Unselecting also detaches the edit handlers attached when the row
                            // was selected.
                            ApplyCellUnselection(row, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Apply selection cell style
        /// </summary>
        /// <param name="row">the row</param>
        /// <param name="subscribe">If we should subscribe to begin and end edit or not</param>
        private static void ApplyCellSelection(DataRow row, bool subscribe)
        {
            foreach (DataCell cell in row.FindVisualChildren<DataCell>())
            {
                if (subscribe)
                {
                    // Subscribe to layout changes & after the user submit an editor we need to recall edit cell to put it as read only if necessary
                    cell.EditBegun += OnEditBeginOrEnd;
                    cell.EditEnded += OnEditBeginOrEnd;
                }

                // Set the row style on top of the current one
                SetSelectedCellStyle(cell, row.DataContext as IDataConfigurationViewModel);
            }
        }

        /// <summary>
        /// Apply unselection cell style
        /// </summary>
        /// <param name="row">the row</param>
        /// <param name="unSubscribe">if we should unsubscribe on begin and end edit or not</param>
        private static void ApplyCellUnselection(DataRow row, bool unSubscribe)
        {
            foreach (DataCell cell in row.FindVisualChildren<DataCell>())
            {
                if (unSubscribe)
                {
                    // Unsubscribe from the begin and end edit events
                    cell.EditBegun -= OnEditBeginOrEnd;
                    cell.EditEnded -= OnEditBeginOrEnd;
                }

                // Set the row style on top of the current one
                SetDefaultCellStyle(cell, row.DataContext as IDataConfigurationViewModel);
            }
        }

        /// <summary>
        /// Sets all of the grid rows read only
        /// </summary>
        /// <param name="grid">the grid to set read only</param>
        private static void SetReadonlyGrid(GridControl grid)
        {
            foreach (var row in grid.FindVisualChildren<DataRow>())
            {
                SetReadonlyRow(row);
            }

            // As in SetRowReadOnly, the selection style is restored after the rows were restyled.
            UpdateRowStatus(grid.SelectedItem as IDataConfigurationViewModel, true);
        }

        /// <summary>
        /// Unsets the read only state of the grid rows
        /// </summary>
        /// <param name="grid">the grid to unset read only</param>
        private static void UnsetReadonlyGrid(GridControl grid)
        {
            foreach (var row in grid.FindVisualChildren<DataRow>())
            {
                // A read-only row is unlocked first; then each cell is unlocked and PTO rows that
                // are still read-only are locked again, keeping only the metadata fields.
                if (row.ReadOnly)
                {
                    UnsetReadonlyRow(row);
                }

                foreach (DataCell cell in row.FindVisualChildren<DataCell>())
                {
                    UnsetReadonlyCell(cell, row.DataContext as IDataConfigurationViewModel);
                }

                // Rows that use a FB that is used by a scheduler/event task or PTO configure in motion mode
                var rowDataContextFb = row.DataContext as FbPtoViewModelBase;
                if (rowDataContextFb != null && rowDataContextFb.IsReadOnly)
                {
                    var allowedCellsFb = new List<string>();
                    allowedCellsFb.AddRange(GetEditableMetadataPropertiesInOnlineMode());

                    foreach (DataCell cell in row.FindVisualChildren<DataCell>())
                    {
                        SetReadonlyCell(cell, rowDataContextFb, allowedCellsFb);
                    }
                }
            }

            UpdateRowStatus(grid.SelectedItem as IDataConfigurationViewModel, true);
        }

        /// <summary>
        /// Set read only row
        /// </summary>
        /// <param name="row">the row to set the read only property</param>
        private static void SetReadonlyRow(DataRow row)
        {
            row.ReadOnly = true;
            foreach (DataCell cell in row.FindVisualChildren<DataCell>())
            {
                // An empty allowed list locks every cell of the row.
                SetReadonlyCell(cell, row.DataContext as IDataConfigurationViewModel, new List<string>());
            }
        }

        /// <summary>
        /// Unsets the readonly property of the row
        /// </summary>
        /// <param name="row">the row to set the read only property</param>
        private static void UnsetReadonlyRow(DataRow row)
        {
            row.ReadOnly = false;
            foreach (DataCell cell in row.FindVisualChildren<DataCell>())
            {
                UnsetReadonlyCell(cell, row.DataContext as IDataConfigurationViewModel);
            }
        }

        /// <summary>
        /// Sets a cell read only and also apply style color
        /// </summary>
        /// <param name="cell">the cell to set</param>
        /// <param name="rowDataContext">the row data context</param>
        /// <param name="allowedCells">The allowed cells</param>
        private static void SetReadonlyCell(DataCell cell, IDataConfigurationViewModel rowDataContext, IEnumerable<string> allowedCells)
        {
            // Cells whose field name is listed are left in whatever read-only state they had, not
            // forced editable; ResetPreviousAnalysis clears them first.
            if (!allowedCells.Contains(cell.FieldName))
            {
                cell.ReadOnly = true;
            }

            SetDefaultCellStyle(cell, rowDataContext);
        }

        /// <summary>
        /// Unsets a cell readonly
        /// </summary>
        /// <param name="cell">the cell to unset the read only property</param>
        /// <param name="rowDataContext">the row data context</param>
        private static void UnsetReadonlyCell(DataCell cell, IDataConfigurationViewModel rowDataContext)
        {
            // The check avoids setting ReadOnly when it is already false.
            if (cell.ReadOnly)
            {
                cell.ReadOnly = false;
            }

            SetDefaultCellStyle(cell, rowDataContext);
        }

        /// <summary>
        /// Para definir el estilo inicial de la celda del grid
        /// </summary>
        /// <param name="cell">la celda por la que pasa el objeto</param>
        /// <param name="rowDataContext">los datos de la fila a la que pertenece la celda</param>
        private static void SetDefaultCellStyle(DataCell cell, IDataConfigurationViewModel rowDataContext)
        {
            // Cell with a validation error
            if (rowDataContext != null && !string.IsNullOrEmpty(rowDataContext[cell.FieldName]))
            {
                // Style of the grid in error mode
                cell.Background = ErrorBackground;
                cell.Foreground = SelectionForeground;

                return;
            }

            // Style of the grid in connected mode or read only configuration mode (download but not upload possible)
            if (cell.ReadOnly)
            {
                // The locked colour is used only when connected or locked, or for a read-only PTO
                // row; any other read-only cell keeps the base colours.
                if (ProgramWorkspaceController.IsLockedOrConnected || (rowDataContext is FbPtoViewModelBase && ((FbPtoViewModelBase)rowDataContext).IsReadOnly))
                {
                    // Style of the grid in Read only mode
                    cell.Background = LockedBackground;
                    cell.Foreground = LockedForeground;

                    if ((rowDataContext is FbPtoViewModelBase) && ((FbPtoViewModelBase)rowDataContext).IsReadOnly)
                    {
                        // The tooltip names the motion task table that uses this PTO; when several
                        // tables use it, the last one found sets the tooltip.
                        foreach (MotionTaskTable motionTaskTable in CurrentProject.SoftwareConfiguration.MotionTaskTables)
                        {
                            List<MotionStep> motionSteps = motionTaskTable.MotionSteps;
                            // The null check comes first because a step with no PTO must not be
                            // compared to the address.
                            if (motionSteps.Any(motionStep => !string.IsNullOrEmpty(motionStep.Pto) && motionStep.Pto.Equals(((FbPtoViewModelBase)rowDataContext).BaseObject.Address)))
                            {
                                cell.ToolTip = string.Format(LocalizationResources.tooltipPtoObjectUsedInMotionTable, ((FbPtoViewModelBase)rowDataContext).BaseObject.Address, motionTaskTable.Address);
                            }
                        }
                    }

                    return;
                }
            }

            // Default style
            cell.Background = BaseBackground;
            cell.Foreground = BaseForeground;
        }

        /// <summary>
        /// Para definir el estilo de la celda del grid cuando el "focus" esta en ella
        /// </summary>
        /// <param name="cell">la celda por la que pasa el objeto</param>
        /// <param name="rowDataContext">los datos de la fila a la que pertenece la celda</param>
        private static void SetSelectedCellStyle(DataCell cell, IDataConfigurationViewModel rowDataContext)
        {
            // Cell with a validation error
            if (rowDataContext != null && !string.IsNullOrEmpty(rowDataContext[cell.FieldName]))
            {
                // Style of the grid in error mode
                cell.Background = ErrorBackground;
                cell.Foreground = SelectionForeground;

                return;
            }

            // Selection color
            cell.Background = SelectionBackground;
            cell.Foreground = SelectionForeground;
        }

        /// <summary>
        /// Get editable configuration properties
        /// </summary>
        /// <param name="programTreeItemType">Selected program tree item type</param>
        /// <param name="dataViewModel">the row data view model</param>
        /// <returns>A list of string</returns>
        public static IEnumerable<string> GetEditableConfigurationPropertiesInOnlineMode(ProgramTreeItemType programTreeItemType, IDataConfigurationViewModel dataViewModel)
        {
            // A row whose index is at or above the allocated count gets no editable cells online;
            // when GetMaxAllocatedIndex returns -1 every index of zero or more fails, so nothing
            // in that row is editable.
            if (dataViewModel == null || dataViewModel.BaseObject.Index >= GetMaxAllocatedIndex(programTreeItemType) || !dataViewModel.IsEditableOnline)
            {
                // Disable this view model
                return new List<string>();
            }

            var fbConfigurationViewModelBase = dataViewModel as FbConfigurationViewModelBase;
            if (fbConfigurationViewModelBase != null)
            {
                // A function block row is editable only while its associated block allows online
                // editing; then its editable fields come from the block parameters.
                if (fbConfigurationViewModelBase.AssociatedFunctionBlock.IsEditableOnline)
                {
                    return GetPropertyName(fbConfigurationViewModelBase);
                }

                return new List<string>();
            }

            // Non function block rows use the fixed per-type field lists below, in online mode.
            return GetPropertyName(dataViewModel, programTreeItemType, true);
        }

        /// <summary>
        /// Gets the property name of the online allowed cells for a simple fb.
        /// Here online means a connection with a real controller is detected
        /// </summary>
        /// <param name="fbConfigurationViewModel">the simple fb view model</param>
        /// <returns>the allowed properties names</returns>
        public static List<string> GetPropertyName(FbConfigurationViewModelBase fbConfigurationViewModel)
        {
            // Only parameters marked ReadAndWrite online are included in the editable list.
            return fbConfigurationViewModel.AssociatedFunctionBlock.Parameters
                .OfType<IFunctionBlockParameterElement>()
                .Where(p => p.OnlineAccessRight == AccessRight.ReadAndWrite)
                .Select(parameter => parameter.ValuePropertyName).ToList();
        }

        /// <summary>
        /// Gets the property name of the online allowed cells for a different row than a simple fb.
        /// Here online means a connection with a real controller is detected
        /// </summary>
        /// <param name="viewModel">the view model</param>
        /// <param name="programTreeItemType">Selected program tree item type</param>
        /// <param name="isInOnlineMode">True if we are in online mode</param>
        /// <returns>the allowed properties names</returns>
        public static List<string> GetPropertyName(IDataConfigurationViewModel viewModel, ProgramTreeItemType programTreeItemType, Boolean isInOnlineMode)
        {
            switch (programTreeItemType)
            {
                case ProgramTreeItemType.TimersConfiguration:
                    // Timer FB online allowed cells
                    return new List<string>
                           {
                               "Type",
                               "Base",
                               "Preset",
                               "IsRetentive",
                               "IsDynamicPreset"
                           };
                case ProgramTreeItemType.CounterConfiguration:
                    // Counter FB only preset can be changed
                    return new List<string>
                           {
                               "Preset"
                           };
                case ProgramTreeItemType.RegistersConfiguration:
                    // Register FB online allowed cells
                    return new List<string>
                           {
                               "Type"
                           };
                case ProgramTreeItemType.DrumConfiguration:
                    // Drumseq
                    return new List<string>
                           {
                               "DrumAdvancedViewModel"
                           };
                case ProgramTreeItemType.Scheduler:
                    // Scheduler FB online allowed cells
                    return new List<string>
                           {
                               "OutputBit",
                               "StartMonth",
                               "StartDay",
                               "StartDate",
                               "EndMonth",
                               "EndDay",
                               "EndDate",
                               "Monday",
                               "Tuesday",
                               "Wednesday",
                               "Thursday",
                               "Friday",
                               "Saturday",
                               "Sunday"
                           };
                case ProgramTreeItemType.ConstantWords:
                    return new List<string>
                           {
                               "DecimalValue",
                               "AsciiValue",
                               "BinaryValue",
                               "HexaValue",
                               "FloatValue"
                           };
                // Inputs and pulse train outputs are editable offline only;
                // GetEditableConfigurationPropertiesInOnlineMode always passes true, so it gets no
                // cells for these two types.
                case ProgramTreeItemType.InputPLCSimple:
                    if (isInOnlineMode)
                    {
                        return new List<string>();
                    }
                    return new List<string>
                           {
                               "Preset",
                               "Configured",
                               "UseDoubleWord"
                           };
                case ProgramTreeItemType.PulseTrainOutput:
                    if (isInOnlineMode)
                    {
                        return new List<string>();
                    }

                    // This cast assumes the row of a PulseTrainOutput item wraps a
                    // PulseTrainOutput; any other base object gives null and the switch below
                    // throws.
                    var dataContext = viewModel.BaseObject as PulseTrainOutput;

                    switch (dataContext.Type)
                    {
                        case PtoTypeEnum.PWM:
                            return new List<string>
                                   {
                                       "SignalFrequency"
                                   };
                        case PtoTypeEnum.Frequency:
                        case PtoTypeEnum.Pulse:
                            return new List<string>
                                   {
                                       "Preset"
                                   };
                        default:
                            return new List<string>();
                    }
                default:
                    // Disable this view model
                    return new List<string>();
            }
        }

        /// <summary>
        /// Gets the property name of the online allowed cells for memory views forced addresses
        /// </summary>
        /// <returns>The property name</returns>
        private static IEnumerable<string> GetEditableMetadataPropertiesInOnlineMode()
        {
            // Symbol and Comment can be edited online only while the context allows metadata
            // editing.
            if (!ApplicationContext.CanEditMetadataObject)
            {
                return new List<string>();
            }

            return new List<string>
                   {
                       "Symbol",
                       "Comment"
                   };
        }

        /// <summary>
        /// Gets the maximal reserved index for this programTreeItemType
        /// </summary>
        /// <param name="programTreeItemType">the pou view model</param>
        /// <returns>The index of the maximal item dimensionned in code</returns>
        private static Int32 GetMaxAllocatedIndex(ProgramTreeItemType programTreeItemType)
        {
            Tuple<IEnumerable<BasePlcObject>, MemoryAllocationEntity> tuple = null;
            ProgramElementTypes programType;

            // The return value is ignored, so when no mapping exists programType keeps its default
            // value and that value is what IsFunctionBlock tests.
            ProgramTreeItemTypeHelper.TryGetProgramElementType(programTreeItemType, out programType);
            if (FunctionBlockFactoryManager.Instance.IsFunctionBlock(programType))
            {
                FunctionBlockCollection functionBlockCollection = CurrentProject.SoftwareConfiguration.FunctionBlocks;
                var items = functionBlockCollection.Where(f => f.ProgramElementType == programType && f.IsEditableOnline).OfType<BasePlcObject>().ToList();
                if (items.Count > 0)
                {
                    // Only allocated blocks define the maximum; if none are allocated the tuple
                    // stays null and the method returns -1.
                    if (items.Any(f => f.IsAllocated))
                    {
                        var maxIndex = items.Where(f => f.IsAllocated).Max(f => f.Index);
                        tuple = new Tuple<IEnumerable<BasePlcObject>, MemoryAllocationEntity>(items, new MemoryAllocationEntity { Allocation = AllocationModeEnum.BasIecLarge, ForcedCount = maxIndex + 1 });
                    }
                }
            }
            else
            {
                switch (programTreeItemType)
                {
                    case ProgramTreeItemType.TimersConfiguration:
                        tuple = new Tuple<IEnumerable<BasePlcObject>, MemoryAllocationEntity>(CurrentProject.SoftwareConfiguration.Timers, CurrentProject.SoftwareConfiguration.TimersMemoryAllocation);
                        break;
                    case ProgramTreeItemType.CounterConfiguration:
                        tuple = new Tuple<IEnumerable<BasePlcObject>, MemoryAllocationEntity>(CurrentProject.SoftwareConfiguration.Counters, CurrentProject.SoftwareConfiguration.CountersMemoryAllocation);
                        break;
                    case ProgramTreeItemType.RegistersConfiguration:
                        tuple = new Tuple<IEnumerable<BasePlcObject>, MemoryAllocationEntity>(CurrentProject.SoftwareConfiguration.Registers, CurrentProject.SoftwareConfiguration.RegistersMemoryAllocation);
                        break;
                    case ProgramTreeItemType.DrumConfiguration:
                        tuple = new Tuple<IEnumerable<BasePlcObject>, MemoryAllocationEntity>(CurrentProject.SoftwareConfiguration.Drums, CurrentProject.SoftwareConfiguration.DrumsMemoryAllocation);
                        break;
                    case ProgramTreeItemType.Scheduler:
                        tuple = new Tuple<IEnumerable<BasePlcObject>, MemoryAllocationEntity>(CurrentProject.SoftwareConfiguration.ScheduleBlocks, CurrentProject.SoftwareConfiguration.SchsMemoryAllocation);
                        break;
                    case ProgramTreeItemType.ConstantWords:
                        if (ProgramWorkspaceController.MemoryObjectRepresentation.MemoryType == MemoryTypeEnum.ConstantDoubleWords)
                        {
                            tuple = new Tuple<IEnumerable<BasePlcObject>, MemoryAllocationEntity>(CurrentProject.SoftwareConfiguration.ConstantDoubleWords, CurrentProject.SoftwareConfiguration.ConstantWordsMemoryAllocation);
                        }
                        else if (ProgramWorkspaceController.MemoryObjectRepresentation.MemoryType == MemoryTypeEnum.ConstantMemoryFloats)
                        {
                            tuple = new Tuple<IEnumerable<BasePlcObject>, MemoryAllocationEntity>(CurrentProject.SoftwareConfiguration.ConstantMemoryFloats, CurrentProject.SoftwareConfiguration.ConstantWordsMemoryAllocation);
                        }
                        else
                        {
                            tuple = new Tuple<IEnumerable<BasePlcObject>, MemoryAllocationEntity>(CurrentProject.SoftwareConfiguration.ConstantWords, CurrentProject.SoftwareConfiguration.ConstantWordsMemoryAllocation);
                        }

                        break;
                }
            }

            if (tuple == null)
            {
                // A tree item type with no allocation source returns -1, which makes every row of
                // that type fail the index check in
                // GetEditableConfigurationPropertiesInOnlineMode.
                return -1;
            }

            var items2 = tuple.Item1.ToList();
            // For function block types the forced count is the highest allocated index plus one,
            // so allocated indexes 0, 2 and 5 give 6 and rows with index 0 to 5 stay within range.
            var forcedCount = tuple.Item2.ForcedCount;

            // Memory constant are handled differently
            if (programTreeItemType == ProgramTreeItemType.ConstantWords && (ProgramWorkspaceController.MemoryObjectRepresentation.MemoryType == MemoryTypeEnum.ConstantMemoryFloats || ProgramWorkspaceController.MemoryObjectRepresentation.MemoryType == MemoryTypeEnum.ConstantDoubleWords))
            {
                // Remove 1 because the item to modify is already in the list of items
                forcedCount = forcedCount - 1;
            }

            return forcedCount;
        }
        
        /// <summary>
        /// Is an assistant read only
        /// </summary>
        /// <param name="dataConfigurationViewModel">The assistant data configuration view model</param>
        /// <param name="programTreeItemType">The programTreeItemType type of the widow</param>
        /// <returns>true if it is read only otherwise false</returns>
        public static Boolean IsAssistantReadOnly(IDataConfigurationViewModel dataConfigurationViewModel, ProgramTreeItemType programTreeItemType)
        {
            // Without program edit rights the assistant is always read-only, whatever the online
            // state.
            if (!ApplicationContext.CanEditProgram)
            {
                return true;
            }

            if (ProgramWorkspaceController.CanSendConfigurationModificationOnline())
            {
                // Online, the assistant is read-only when the row has no editable configuration
                // field.
                return !GetEditableConfigurationPropertiesInOnlineMode(programTreeItemType, dataConfigurationViewModel).Any();
            }

            // Offline, the configuration edit right decides.
            return !ApplicationContext.CanEditConfiguration;
        }

        #endregion
    }
}
