/*
 * Hosts the program workspace as a WPF view bound to a ProgramWorkspacePresenter resolved from the
 * service locator. The view forwards keyboard and mouse input to the presenter and acts as the
 * presenter's view for dialogs, file pickers and focus changes. Up to three data-properties views
 * can be detached into popup windows. Those windows sit in a three-slot array kept in step with
 * the presenter's DisplayedViewInPopup flags, DisplayedViews and ViewsTitle, all indexed by view
 * number 0 to 2. Presenter property changes (CloseView, Title) and program tree selection events
 * keep each open popup's slot, title and help section in line with the presenter, while a
 * collapsible grid splitter governs the configuration pane and the row or column layout.
 */
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.CrossReferences;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Virtualization;
using LocalizationResources = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources;
using CommonLocalizationResources = JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.ServiceLocation;
    using Microsoft.Win32;

    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
    using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
    using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Files;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
    using JaldeMex.Automation.SoMachineBasic.Entities;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
    using JaldeMex.Automation.SoMachineBasic.UI.Controls;
    using JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleAskPassword;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Converters;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;
    using JaldeMex.CustomerSoftware.Pace.Shell.Controls;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows;

    using System.Windows.Input;
    using Syncfusion.Windows.Tools.Controls;

    /// <summary>
    /// Interaction logic for ModuleProgramWorkspaceView.xaml
    /// </summary>
	public partial class ModuleProgramWorkspaceView : UserControl, IProgramWorkspaceView
    {
        /// <summary>
        /// Resolved once in the constructor and never replaced; it is both this view's DataContext
        /// and the target of every forwarded key and mouse event.
        /// </summary>
        private readonly ProgramWorkspacePresenter _presenter;
        /// <summary>
        /// The one constants or watch list import/export popup created most recently; each
        /// Show…Popup method closes it first if it is still visible, then replaces it.
        /// </summary>
        private PopupWindows _csvsymbols;
        /// <summary>
        /// Set through KeepConfigurationExpanded and read only by HideConfiguration, where true
        /// stops the configuration pane from being collapsed.
        /// </summary>
        private bool _keepConfigurationExpanded;
        /// <summary>
        /// Backing field for PopupHandlingCommand, created lazily on first read.
        /// </summary>
        private ICommand _popupHandlingCommand;

        /// <summary>
        /// True until the first Loaded event: the tab control unloads the view when its tab is left
        /// and loads it again when the tab is shown, and the selection and the grids stay as they were.
        /// </summary>
        private bool _firstLoad = true;

        /// <summary>
        /// One slot per divided data view, indexed 0 to 2 like the presenter's
        /// DisplayedViewInPopup, DisplayedViews and ViewsTitle; a non-null slot means that view is
        /// shown in a detached popup window.
        /// </summary>
        private readonly PopupWindows[] _dataPropertiesPopupWindows = new PopupWindows[3];

        /// <summary>
        /// The view's presenter.
        /// </summary>
        public ProgramWorkspacePresenter Presenter
        {
            get { return _presenter; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleProgramWorkspaceView"/> class.
        /// </summary>
		public ModuleProgramWorkspaceView()
        {
            // Builds the XAML-named parts (programEditor, gridSplitter, DataPropertiesBorder,
            // MainGrid) that the handlers and methods below read.
            this.InitializeComponent();

            // The registered IProgramWorkspaceController must be the concrete
            // ProgramWorkspacePresenter: the as-cast gives null for any other type, and the check
            // below turns that into an exception, so no instance exists without a presenter.
            this._presenter = ServiceLocator.Current.GetInstance(typeof(IProgramWorkspaceController)) as ProgramWorkspacePresenter;
            if (_presenter == null)
            {
                throw new InvalidOperationException("No Program Workspace controller has been register or it is not ProgramWorkspacePresenter type as needed");
            }

            // The link runs both ways: the presenter calls back into this view through
            // AttachedView, and XAML bindings resolve against the presenter as DataContext.
            _presenter.AttachedView = this;
            this.DataContext = _presenter;
            // Only the CloseView and Title notifications are acted on; they keep the popup slots
            // and window titles in step with the presenter.
            this._presenter.PropertyChanged += this.OnProgramWorkspacePresenterPropertyChanged;

            // Focusable, so the this.Focus() calls made after dialogs close can bring keyboard
            // focus back to the workspace.
            this.Focusable = true;

            this.Loaded += (s, e) =>
                {
                    // Runs once, when the view is first loaded. A Grafcet program starts with the
                    // configuration pane collapsed.
                    if (!this._firstLoad)
                    {
                        return;
                    }

                    this._firstLoad = false;
                    this._presenter.UpdateViewModelAccordingToSelectedType(null, null);
                    if (this._presenter.SelectedPouController is GrafcetController)
                    {
                        this.HideConfiguration();
                    }
                };

            this.PreviewKeyDown += (s, e) =>
                {
                    // A key pressed on a menu item bound to the presenter is marked handled,
                    // except Tab, which is left unhandled so focus can still move. Either way the
                    // key is not forwarded to the presenter.
                    if ((e.OriginalSource is MenuItem) && ((MenuItem)e.OriginalSource).DataContext is ProgramWorkspacePresenter)
                    {
                        e.Handled = e.Key != Key.Tab;
                        return;
                    }

                    this.PublishKeyEvent(e);
                };

            this.PreviewKeyUp += (s, e) => this.PublishKeyEvent(e);

            this.PreviewMouseDown += (s, e) =>
                {
                    // The pointer counts as inside the program editor when its position, measured
                    // from this view's top-left corner, lies within the editor's actual width and
                    // height. For an editor of 800 by 500, a press at (300, 520) is outside.
                    var insideProgramEditor = (Mouse.GetPosition(this).Y <= this.programEditor.ActualHeight
                        && Mouse.GetPosition(this).X <= this.programEditor.ActualWidth);
                    this._presenter.OnProgramEditorMouseUpOrDown(new ProgramMouseEventArgs(e, insideProgramEditor));
                };

            this._keepConfigurationExpanded = false;

            // The handler runs on the UI thread because it sets attached help properties on popup
            // windows.
            PresenterHelper.Suscribe<ProgramTreeSelectionChangeEvent, ProgramTreeSelectionChangeEventArgs>(
               this.OnDataTreeSelectionChanged,
               ThreadOption.UIThread);
        }

        /// <summary>
        /// Only open popups flagged as shown in a popup are touched. Each gets its help section
        /// from the second item of the matching DisplayedViews entry, so F1 in that window follows
        /// the view it now displays after a tree selection change.
        /// </summary>
        private void OnDataTreeSelectionChanged(ProgramTreeSelectionChangeEventArgs args)
        {
            for (int i = 0; i < 3; i++)
            {
                if (this._dataPropertiesPopupWindows[i] != null && this._presenter.DisplayedViewInPopup[i])
                {
                    HelpProperty.SetSectionId(this._dataPropertiesPopupWindows[i], this._presenter.DisplayedViews[i].Item2);
                }
            }
        }

        private void OnProgramWorkspacePresenterPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Closing a divided view moves the later views down one index, so the popup slots
                // and the presenter's flags shift the same way. For example, closing view 0 while
                // views 1 and 2 are in popups moves them to slots 0 and 1 and clears slot 2.
                case "CloseView":
                    switch (this._presenter.LastViewClosed)
                    {
                        case 0:
                            this._dataPropertiesPopupWindows[0] = this._dataPropertiesPopupWindows[1];
                            this._dataPropertiesPopupWindows[1] = this._dataPropertiesPopupWindows[2];
                            this._dataPropertiesPopupWindows[2] = null;
                            this._presenter.DisplayedViewInPopup[0] = this._presenter.DisplayedViewInPopup[1];
                            this._presenter.DisplayedViewInPopup[1] = this._presenter.DisplayedViewInPopup[2];
                            this._presenter.DisplayedViewInPopup[2] = false;
                            // Each moved popup is laid out again for its new index. That makes
                            // both the view it shows and the index its Closing handler reads from
                            // visibility match the new slot.
                            if (this._dataPropertiesPopupWindows[0] != null)
                            {
                                this.SwitchViewToPopup(this._dataPropertiesPopupWindows[0].PopupContent as ModuleProgramDataProperties, 0);
                            }

                            if (this._dataPropertiesPopupWindows[1] != null)
                            {
                                this.SwitchViewToPopup(this._dataPropertiesPopupWindows[1].PopupContent as ModuleProgramDataProperties, 1);
                            }

                            break;

                        case 1:
                            this._dataPropertiesPopupWindows[1] = this._dataPropertiesPopupWindows[2];
                            this._dataPropertiesPopupWindows[2] = null;
                            this._presenter.DisplayedViewInPopup[1] = this._presenter.DisplayedViewInPopup[2];
                            this._presenter.DisplayedViewInPopup[2] = false;
                            if (this._dataPropertiesPopupWindows[1] != null)
                            {
                                this.SwitchViewToPopup(this._dataPropertiesPopupWindows[1].PopupContent as ModuleProgramDataProperties, 1);
                            }

                            break;
                    }

                    break;

                // Copies the presenter's titles onto every open popup window, slot by slot.
                case "Title":
                    for (int i = 0; i < 3; i++)
                    {
                        if (this._dataPropertiesPopupWindows[i] != null)
                        {
                            this._dataPropertiesPopupWindows[i].Title = this._presenter.ViewsTitle[i];
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Gets the command opening or closing a data properties popup.
        /// </summary>
        public ICommand PopupHandlingCommand
        {
            get
            {
                // Created on first access and then reused. The command parameter is the view
                // number as a string, as bound in XAML.
                return _popupHandlingCommand ?? (_popupHandlingCommand = new Abt.Controls.SciChart.ActionCommand<string>(this.HandleDataPropertiesPopupCommandExecute));
            }
        }

        /// <summary>
        /// Handle the opening and closing of popup window
        /// </summary>
        /// <param name="view">identifier of the view</param>
        private void HandleDataPropertiesPopupCommandExecute(string view)
        {
            // The string is parsed as a number, so "1" gives slot 1; an unparsable string throws
            // here. An occupied slot means that view's popup is open, so the command closes it;
            // otherwise it opens one.
            var id = Convert.ToInt16(view);
            if (this._dataPropertiesPopupWindows[id] != null)
            {
                // Passing false makes the closing routine only call Close on the window. The
                // window's Closing handler then calls back with true to release the slot.
                this.HandleDataPropertiesPopupWindowsClosing(false, id);
            }
            else
            {
                this.HandleDataPropertiesPopupOpening(id);
            }
        }

        /// <summary>
        /// Pass a DataProperties from single view mode to popup mode.
        /// </summary>
        /// <param name="popupProgramDataProperties">The popup ModuleProgramDataProperties</param>
        /// <param name="view">Divided view to display</param>
        private void SwitchViewToPopup(ModuleProgramDataProperties popupProgramDataProperties, int view)
        {
            // Reset all dimensions
            popupProgramDataProperties.ColumnWidth1.Width = GridLength.Auto;
            popupProgramDataProperties.ColumnWidth2.Width = GridLength.Auto;
            popupProgramDataProperties.ColumnWidth3.Width = GridLength.Auto;
            popupProgramDataProperties.RowHeight1.Height = GridLength.Auto;
            popupProgramDataProperties.RowHeight2.Height = GridLength.Auto;
            popupProgramDataProperties.RowHeight3.Height = GridLength.Auto;

            // Reset all visibility properties view
            popupProgramDataProperties.FirstView.Visibility = Visibility.Collapsed;
            popupProgramDataProperties.SecondView.Visibility = Visibility.Collapsed;
            popupProgramDataProperties.ThirdView.Visibility = Visibility.Collapsed;

            // Exactly one of the three views stays visible and takes the whole grid through a
            // star-sized row and column. Its own close button is collapsed, so the view leaves the
            // popup only by closing the window. Any value outside 0 to 2 leaves all three
            // collapsed.
            switch (view)
            {
                case 0:
                    popupProgramDataProperties.FirstView.Visibility = Visibility.Visible;
                    popupProgramDataProperties.ColumnWidth1.Width = new GridLength(1, GridUnitType.Star);
                    popupProgramDataProperties.RowHeight1.Height = new GridLength(1, GridUnitType.Star);
                    popupProgramDataProperties.closeView1.Visibility = Visibility.Collapsed;
                    break;
                case 1:
                    popupProgramDataProperties.SecondView.Visibility = Visibility.Visible;
                    popupProgramDataProperties.ColumnWidth2.Width = new GridLength(1, GridUnitType.Star);
                    popupProgramDataProperties.RowHeight2.Height = new GridLength(1, GridUnitType.Star);
                    popupProgramDataProperties.closeView2.Visibility = Visibility.Collapsed;
                    break;
                case 2:
                    popupProgramDataProperties.ThirdView.Visibility = Visibility.Visible;
                    popupProgramDataProperties.ColumnWidth3.Width = new GridLength(1, GridUnitType.Star);
                    popupProgramDataProperties.RowHeight3.Height = new GridLength(1, GridUnitType.Star);
                    popupProgramDataProperties.closeView3.Visibility = Visibility.Collapsed;
                    break;
            }

            // After the layout change, the presenter redisplays the data configuration view.
            this._presenter.DisplayView(WorkspaceViewType.DataConfiguration, null);
        }

        /// <summary>
        /// Opens new window loading the ModuleProgramDataPropertiesView.
        /// </summary>
        /// <param name="view">identifier of the view</param>
        private void HandleDataPropertiesPopupOpening(int view)
        {
            // A popup opens only while the main data properties sit in DataPropertiesBorder inside
            // a Grid. Otherwise nothing happens, and neither the slot nor the presenter flag
            // changes.
            var dataProperties = this.DataPropertiesBorder.Child as ModuleProgramDataProperties;
            if (dataProperties != null)
            {
                var dataPropertiesParentGrid = this.DataPropertiesBorder.Parent as Grid;
                if (dataPropertiesParentGrid != null)
                {
                    // Create a copy of the mother view with only the oposite view displayed
                    this._presenter.DisplayedViewInPopup[view] = true;
                    
                    // The popup gets its own ModuleProgramDataProperties with the same presenter
                    // as DataContext, so the popup and the main view edit through one presenter.
                    var popupProgramDataProperties = new ModuleProgramDataProperties
                                                         {
                                                             PropertyPosition = PropertyPosition.Detached,
                                                             PopupMode = true,
                                                             DataContext = this._presenter            
                                                         };
                    this.SwitchViewToPopup(popupProgramDataProperties, view);

                    // Borderless and resizable, centred on the main window, titled from the
                    // presenter's title for this view, and with the popup's own scroll bars
                    // disabled.
                    var popupWindow = new PopupWindows
                    {
                        Owner = Application.Current.MainWindow,
                        WindowStyle = WindowStyle.None,
                        MinHeight = 400,
                        MinWidth = 700,
                        ResizeMode = ResizeMode.CanResize,
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        Title = this._presenter.ViewsTitle[view],
                        PopupContent = popupProgramDataProperties,
                        horizontalScrollBarVisibility = ScrollBarVisibility.Disabled,
                        verticalScrollBarVisibility = ScrollBarVisibility.Disabled
                    };

                    // Save the popup to close it
                    this._dataPropertiesPopupWindows[view] = popupWindow;

                    // Sized to two thirds of the working area of the screen the window is on. A
                    // working area of 1920 by 1040 gives 1280 by about 693, above the 700 by 400
                    // minimums.
                    var currentWindow = WpfScreen.GetWpfScreen(popupWindow);
                    var workingArea = currentWindow.WorkingArea;
                    popupWindow.Height = (workingArea.Height * 2) / 3;
                    popupWindow.Width = (workingArea.Width * 2) / 3;

                    // Force the pastekeys shortcut in the popup
                    popupWindow.InputBindings.AddRange(Application.Current.MainWindow.InputBindings);
                    // Command bindings are copied with the input bindings so the shortcut gestures
                    // have handlers to reach inside the popup.
                    popupWindow.CommandBindings.AddRange(Application.Current.MainWindow.CommandBindings);

                    // Update child sizes
                    popupWindow.SizeChanged += this.OnSizeChanged;

                    // Set the help
                    HelpProperty.SetSectionId(popupWindow, this._presenter.DisplayedViews[view].Item2);
                    // F1 in the popup opens help for the section set just above.
                    HelpSubscriptionHelper.SubscribeF1ToHelp(popupWindow);

                    // On close bring back the minidatapropertie
                    popupWindow.Closing += this.DataPropertiesPopupWindowsClosing;
                    // Show is modeless, so the main window stays usable while the popup is open.
                    popupWindow.Show();
                }
            }
        }

        /// <summary>
        /// On size changed update the popup content size
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">event informations</param>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps the content a fixed amount smaller than the window: a window resized to 900 by
            // 600 gives content of 835 by 500. Content that is not a Border is left alone.
            var popupWindows = sender as PopupWindows;
            if (popupWindows != null)
            {
                var borderView = popupWindows.PopupContent as Border;
                if (borderView != null)
                {
                    // Update child size
                    borderView.Width = e.NewSize.Width - 65;
                    borderView.Height = e.NewSize.Height - 100;
                }
            }
        }

        /// <summary>
        /// Close the view if it is in popup mode
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">event informations</param>
        private void DataPropertiesPopupWindowsClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var popupWindows = sender as PopupWindows;
            if (popupWindows != null)
            {
                var popupDataView = popupWindows.PopupContent as ModuleProgramDataProperties;
                if (popupDataView != null)
                {
                    // The slot is found from which view the popup shows, since SwitchViewToPopup
                    // leaves exactly one of the three visible. The cancel argument is never set,
                    // so the window always closes.
                    if (popupDataView.FirstView.Visibility == Visibility.Visible)
                    {
                        this.HandleDataPropertiesPopupWindowsClosing(true, 0);
                    }
                    else if (popupDataView.SecondView.Visibility == Visibility.Visible)
                    {
                        this.HandleDataPropertiesPopupWindowsClosing(true, 1);
                    }
                    else if (popupDataView.ThirdView.Visibility == Visibility.Visible)
                    {
                        this.HandleDataPropertiesPopupWindowsClosing(true, 2);
                    }
                }
            }
        }

        /// <summary>
        /// Handle close action of the popup
        /// </summary>
        /// <param name="closedFromWindow">Is the view closed in the view windows or by the tab button</param>
        /// <param name="view">identifier of the view</param>
        private void HandleDataPropertiesPopupWindowsClosing(bool closedFromWindow, short view)
        {
            // Do we know this popup window ?
            if (this._dataPropertiesPopupWindows != null)
            {
                // On the command path the window is only closed here. Close runs the Closing
                // handler, which comes back with true to do the cleanup below, so whichever way
                // the window is closed, the cleanup runs once.
                if (!closedFromWindow)
                {
                    this._dataPropertiesPopupWindows[view].Close();
                }
                else
                {
                    // Cleanup happens only while the main data properties are present and the
                    // popup still holds a ModuleProgramDataProperties; otherwise the slot keeps
                    // its window reference.
                    var dataProperties = this.DataPropertiesBorder.Child as ModuleProgramDataProperties;
                    if (dataProperties != null)
                    {
                        var popupDataView = this._dataPropertiesPopupWindows[view]
                            .PopupContent as ModuleProgramDataProperties;
                        if (popupDataView != null)
                        {
                            // The flag is cleared and both handlers are unhooked, so the closed
                            // window no longer calls into this view.
                            this._presenter.DisplayedViewInPopup[view] = false;
                            this._dataPropertiesPopupWindows[view].SizeChanged -= this.OnSizeChanged;
                            this._dataPropertiesPopupWindows[view].Closing -= this.DataPropertiesPopupWindowsClosing;

                            // Remove the link between the popup and the main DataProperties view.
                            this._dataPropertiesPopupWindows[view].PopupContent = null;
                            // An empty slot marks the view as docked again; the next command for
                            // this number opens a new popup.
                            this._dataPropertiesPopupWindows[view] = null;

                            // The presenter redisplays the data configuration so the main view
                            // shows the returned view again.
                            this._presenter.DisplayView(WorkspaceViewType.DataConfiguration, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When the splitter's orientation changes, the panes of MainGrid move between a row layout
        /// and a column layout.
        /// </summary>
        private void GridSplitter_OnHasChanged(object sender, EventArgs e)
        {
            var gridSplitter = sender as CollapsableGridSplitter;
            if (gridSplitter != null)
            {
                if (gridSplitter.Orientation == Orientation.Horizontal)
                {
                    // Each child's row becomes its column. A child in row 2 moves to column 2, row
                    // 0, spanning all three rows. The other branch does the reverse, turning
                    // columns back into rows that span three columns.
                    foreach (UIElement grid in this.MainGrid.Children)
                    {
                        Grid.SetColumn(grid, Grid.GetRow(grid));
                        Grid.SetRow(grid, 0);
                        Grid.SetColumnSpan(grid, 1);
                        Grid.SetRowSpan(grid, 3);
                    }
                }
                else
                {
                    foreach (UIElement grid in this.MainGrid.Children)
                    {
                        Grid.SetRow(grid, Grid.GetColumn(grid));
                        Grid.SetColumn(grid, 0);
                        Grid.SetRowSpan(grid, 1);
                        Grid.SetColumnSpan(grid, 3);
                    }
                }

                // The third child of MainGrid is taken to be the Border hosting the data
                // properties, whose position is updated to match the new layout.
                var dataPropGrid = this.MainGrid.Children[2] as Border;
                if (dataPropGrid != null)
                {
                    var dataProperties = dataPropGrid.Child as ModuleProgramDataProperties;
                    if (dataProperties != null)
                    {
                        dataProperties.PropertyPosition = PropertyOrientation(gridSplitter.Orientation);
                    }
                }
            }
        }

        /// <summary>
        /// A horizontal splitter orientation maps to the vertical property position, and any other
        /// orientation maps to horizontal.
        /// </summary>
        private static PropertyPosition PropertyOrientation(Orientation orientation)
        {
            if (orientation == Orientation.Horizontal)
            {
                return PropertyPosition.Vertical;
            }

            return PropertyPosition.Horizontal;
        }

        /// <summary>
        /// Full screen mode or not for the data properties.
        /// </summary>
        /// <returns>Return true if the view is now maximized</returns>
        public bool ChangeFullScreenMode()
        {
            // Toggles maximizing of the docked element named workspaceProgramView. The result is
            // true only when it has just been maximized; it is false after a restore, or when no
            // DockingManager ancestor, child or matching element is found.
            var dockingManager = (DockingManager)TreeHelper.FindAncestor(typeof(DockingManager), this);
            if (dockingManager != null && dockingManager.Children.Count > 0)
            {
                dockingManager.MaximizeMode = MaximizeMode.Default;
                var view = dockingManager.Children.OfType<ContainerElementViewControl>().FirstOrDefault(v => v.Name == "workspaceProgramView");
                if (view != null)
                {
                    // Maximize, float and resize-while-floating are enabled again on every call,
                    // before the toggle.
                    DockingManager.SetCanMaximize(view, true);
                    DockingManager.SetCanFloat(view, true);
                    DockingManager.SetCanResizeInFloatState(view, true);
                    // Restoring also expands the configuration pane. Maximizing collapses it,
                    // unless the keep flag is set.
                    if (view.IsMaximized)
                    {
                        view.IsMaximized = false;
                        dockingManager.ExecuteRestore(view);

                        this.ExpandConfiguration();

                        return false;
                    }

                    view.IsMaximized = true;
                    dockingManager.ExecuteMaximize(view);

                    this.HideConfiguration();

                    return true;
                }
            }

            return false;
        }

        public void ShowExportConstantsPopup()
        {
            // Any visible popup of this kind is closed first, so _csvsymbols holds a single
            // window. ShowDialog blocks until the user closes this one.
            this.CloseCsvView();
            this._csvsymbols = new PopupWindows
                                   {
                                       Owner = Application.Current.MainWindow,
                                       WindowStyle = WindowStyle.None,
                                       ResizeMode = ResizeMode.NoResize,
                                       WindowStartupLocation = WindowStartupLocation.CenterOwner,
                                       SizeToContent = SizeToContent.WidthAndHeight,
                                       Title = LocalizationResources.exportConstantListHeader
                                   };
            // The content view receives its hosting popup, and binds to the presenter as
            // DataContext.
            this._csvsymbols.PopupContent = new ExportConstView(this._csvsymbols)
                                                {
                                                    DataContext = this._presenter 
                                                };

            HelpSubscriptionHelper.SubscribeF1ToHelp(this._csvsymbols);
            this._csvsymbols.ShowDialog();
        }

        public void ShowImportConstantsPopup()
        {
            // Same modal pattern as the constants export, with the constants import content view;
            // help is subscribed before the content is set.
            this.CloseCsvView();
            this._csvsymbols = new PopupWindows
                                   {
                                       Owner = Application.Current.MainWindow,
                                       WindowStyle = WindowStyle.None,
                                       ResizeMode = ResizeMode.NoResize,
                                       WindowStartupLocation = WindowStartupLocation.CenterOwner,
                                       SizeToContent = SizeToContent.WidthAndHeight,
                                       Title = LocalizationResources.importConstantListHeader
                                   };
            HelpSubscriptionHelper.SubscribeF1ToHelp(this._csvsymbols);
            this._csvsymbols.PopupContent = new ImportConstView(this._csvsymbols)
                                                {
                                                    DataContext = this._presenter 
                                                };
            this._csvsymbols.ShowDialog();
        }

        public void ShowExportWatchlistsPopup()
        {
            // Same modal pattern, with the watch list export content view.
            this.CloseCsvView();
            this._csvsymbols = new PopupWindows
                                       {
                                           Owner = Application.Current.MainWindow,
                                           WindowStyle = WindowStyle.None,
                                           ResizeMode = ResizeMode.NoResize,
                                           WindowStartupLocation = WindowStartupLocation.CenterOwner,
                                           SizeToContent = SizeToContent.WidthAndHeight,
                                           Title = LocalizationResources.ExportAnimationTablesTreeItem
                                       };
            this._csvsymbols.PopupContent = new ExportWatchlistView(this._csvsymbols)
                                                {
                                                    DataContext = this._presenter 
                                                };

            HelpSubscriptionHelper.SubscribeF1ToHelp(this._csvsymbols);
            this._csvsymbols.ShowDialog();
        }

        public void ShowImportWatchlistsPopup()
        {
            // Same modal pattern, with the watch list import content view.
            this.CloseCsvView();
            this._csvsymbols = new PopupWindows
                                   {
                                       Owner = Application.Current.MainWindow,
                                       WindowStyle = WindowStyle.None,
                                       ResizeMode = ResizeMode.NoResize,
                                       WindowStartupLocation = WindowStartupLocation.CenterOwner,
                                       SizeToContent = SizeToContent.WidthAndHeight,
                                       Title = LocalizationResources.ImportAnimationTableTreeItem
                                   };
            HelpSubscriptionHelper.SubscribeF1ToHelp(this._csvsymbols);
            this._csvsymbols.PopupContent = new ImportWatchlistView(this._csvsymbols)
                                                {
                                                    DataContext = this._presenter 
                                                };
            this._csvsymbols.ShowDialog();
        }

        public string GetDirectoryPath()
        {
            var dlg = new FolderBrowserDialogWrapper { ShowNewFolderButton = true };
            // Null when the dialog is cancelled; focus returns to the workspace either way.
            var result = dlg.ShowDialog();

            this.Focus();
            return result == true ? dlg.SelectedPath : null;
        }

        public string GetFilePath(bool multiple = false)
        {
            var dialog = new OpenFileDialog
                             {
                                 CheckFileExists = true,
                                 CheckPathExists = true,
                                 Multiselect = multiple,
                                 Filter = LocalizationResources.FilterCsvFile + "|*.csv"
                             };
            var result = dialog.ShowDialog();
            this.Focus();
            // All chosen files are joined with FileHelper.FileListSeparator into one string, which
            // callers split again. A single file gives just its path; a cancelled dialog gives
            // null.
            return (result == true) ? string.Join(FileHelper.FileListSeparator.ToString(), dialog.FileNames) : null;
        }

        public void CloseCsvView()
        {
            // Only a popup that is still visible is closed, with its input bindings cleared first.
            // The field itself keeps its reference.
            if (this._csvsymbols != null && this._csvsymbols.IsVisible)
            {
                this._csvsymbols.InputBindings.Clear();
                this._csvsymbols.Close();
            }
        }
        
        /// <summary>
        /// Shows the program editor's display to the specified address
        /// </summary>
        /// <param name="address">The address to show</param>
        /// <param name="goToDefinition">True to search the address in the declaration editor</param>
        public void ShowAddress(string address, bool goToDefinition = false)
        {
            this._presenter.ShowAddress(address, goToDefinition);
        }

        public void KeepConfigurationExpanded(bool keep)
        {
            this._keepConfigurationExpanded = keep;
        }

        public void ExpandConfiguration()
        {
            if (gridSplitter != null)
            {
                // UpCommand runs only when Up can execute and Down cannot, which is the reverse of
                // the state HideConfiguration acts in.
                if (this.gridSplitter.UpCommand != null
                    && this.gridSplitter.UpCommand.CanExecute(null)
                    && this.gridSplitter.DownCommand != null
                    && !this.gridSplitter.DownCommand.CanExecute(null))
                {
                    this.gridSplitter.UpCommand.Execute(null);
                }
            }
        }

        public void HideConfiguration()
        {
            if (gridSplitter != null)
            {
                if (this.gridSplitter.DownCommand != null)
                {
                    // DownCommand runs only when Down can execute, Up cannot, and the keep flag is
                    // false.
                    if (this.gridSplitter.DownCommand.CanExecute(null)
                        && !this._keepConfigurationExpanded
                        && this.gridSplitter.UpCommand != null
                        && !this.gridSplitter.UpCommand.CanExecute(null))
                    {
                        this.gridSplitter.DownCommand.Execute(null);
                    }
                }
            }
        }

        public void SelectGrafcetNode(IGrafcetElement grafcetElement)
        {
            if (grafcetElement != null)
            {
                // A step is selected by the id of its IL/Ladder POU and a transition by its
                // transition POU id. Any other element leaves the id unchanged but is still passed
                // to the editor.
                var step = grafcetElement as GrafcetNodeStep;
                if (step != null)
                {
                    this._presenter.GrafcetNodeSelectedId = step.StepIlLadderPou.Id;
                }

                var transition = grafcetElement as GrafcetTransition;
                if (transition != null)
                {
                    this._presenter.GrafcetNodeSelectedId = transition.TransitionPou.Id;
                }

                // The Grafcet editor is looked up in the program editor's visual tree. Its
                // DataContext is cast to GrafcetPresenter to get the view model of the element to
                // select; without an editor, only the id changes.
                var editor = TreeHelper.FindVisualChild<GrafcetEditor>(this.programEditor);
                if (editor != null)
                {
                    var presenter = (GrafcetPresenter)editor.DataContext;
                    editor.SelectNode(presenter.GetViewModel(grafcetElement));
                }
            }
        }

        public void DisplayReduceColumnCountImpossible()
        {
            this.Display(LocalizationResources.dlgDisplayReduceColumnCountImpossibleMessage,
                LocalizationResources.dlgDisplayReduceColumnCountImpossibleTitle,
                InformationLevel.Warning);
            // Focus returns to the workspace after the warning dialog closes.
            this.Focus();
        }

        public void ShowCrossReferences(string elementToSearch)
        {
            // The search text is set and cross references are shown first, so the
            // CrossReferencesView can be found inside DataPropertiesBorder. If it is not found,
            // only the presenter's search text changes.
            _presenter.SearchText = elementToSearch;
            _presenter.ShowCrossRef();

            CrossReferencesView view = TreeHelper.FindVisualChild(this.DataPropertiesBorder, typeof(CrossReferencesView)) as CrossReferencesView;
            if (view != null)
            {
                view.Presenter.SearchReferences(elementToSearch);
            }
        }

        public void ShowElementProperties()
        {
            this._presenter.ShowElementProperties();
        }

        public void ShowWatchList()
        {
            this._presenter.ShowWatchList();
        }

        /// <summary>
        /// Displays a warning to the user when the functional level is going to change
        /// </summary>
        /// <param name="translatedTitle">The message's title</param>
        /// <param name="translatedMessage">The message content</param>
        /// <returns>The User's response</returns>
        public QuestionResponses WarnFunctionalLevelChangedForDisplay(string translatedTitle, string translatedMessage)
        {
            // The view is passed to the dialog helper along with the message; the caller gets the
            // Yes or No answer unchanged.
            return DialogBoxHelper.Ask(translatedMessage, translatedTitle, QuestionResponses.YesNo, this);
        }

        /// <summary>
        /// Method to ask user to select a language
        /// </summary>
        /// <returns>a pou language</returns>
        public LanguageType AskPouLanguage()
        {
            LanguageSelectorViewModel vm = new LanguageSelectorViewModel();
            LanguageSelector control = new LanguageSelector { DataContext = vm };
            QuestionResponses response = DialogBoxHelper.Ask(
                control,
                LocalizationResources.dlgSelectPouLanguageTitle,
                QuestionResponses.OkCancel,
                this);
            // Cancel or any other response than Ok gives Il instead of the chosen language.
            if (response == QuestionResponses.Ok)
            {
                return vm.SelectedLanguage;
            }

            return LanguageType.Il;
        }

        /// <summary>
        /// Gets interface to connection views
        /// </summary>
        public ConnectionController ConnectionControllerInstance
        {
            get
            {
                // Every view returns the same shared connection presenter instance.
                return ConnectionPresenter.Instance;
            }
        }

        /// <summary>
        /// Sets the focus to PouView
        /// </summary>
        public void SetFocusToPouView()
        {
            // Walks down to the PouView's VirtualizingGrid, then up to that grid's
            // ScrollContentPresenter, and focuses it on the main thread. If any step finds
            // nothing, the call ends without changing focus.
            PouView pouView = TreeHelper.FindVisualChild<PouView>(this);
            if (pouView != null)
            {
                VirtualizingGrid find = TreeHelper.FindVisualChild<VirtualizingGrid>(pouView);
                if (find != null)
                {
                    var scrollContent = TreeHelper.FindVisualAncestor<ScrollContentPresenter>(find);
                    if (scrollContent != null)
                    {
                        AsyncHelper.ExecuteActionInMainThread(
                            () =>
                            {
                                scrollContent.Focus();
                                // Keyboard focus is set as well as logical focus, so key events go
                                // to the grid's scroll content.
                                Keyboard.Focus(scrollContent);
                            },
                            true);
                    }
                }
            }
        }

        /// <summary>
        /// Asks the user what he wants to paste if necessary
        /// </summary>
        /// <param name="programOptionViewModel">Settings about the copy/paste</param>
        /// <returns>The User response (NotConfigureOptions if no option is available)</returns>
        public QuestionResponses AskUserBeforePaste(ProgramOptionViewModel programOptionViewModel)
        {
            // With no option available, no dialog is shown and the caller gets
            // NotConfigureOptions.
            if (!programOptionViewModel.AtLeastOneOptionAvailable)
            {
                return QuestionResponses.NotConfigureOptions;
            }

            var control = new CopyPasteConfigurationSelector(programOptionViewModel);
            // The override cursor is cleared while the dialog is open and set back to Wait
            // afterwards. The result is Ok whenever the dialog has been shown.
            SECursor.OverrideCursor = null;
            DialogBoxHelper.Display(control, LocalizationResources.lblConfirmation, LocalizationResources.copyPasteAssistantTitle, InformationLevel.Error);
            SECursor.OverrideCursor = Cursors.Wait;
            return QuestionResponses.Ok;
        }

        /// <summary>
        /// Finds, for each user function, the %-addresses used in its rungs that are not among its
        /// own return value, parameters or variables, and shows them all in a single warning.
        /// </summary>
        public QuestionResponses ShowUdfGlobalVariableWarning(IEnumerable<UserFunctionPou> userFunctionPous)
        {
            // The wait cursor is cleared before the warning may appear, and it is not restored by
            // this method.
            SECursor.OverrideCursor = null;

            var warnings = new Dictionary<string, List<string>>();

            foreach (var pou in userFunctionPous)
            {
                // Declared addresses of the current POU; a null POU contributes none.
                var ioAddress = new List<string>();

                if (pou != null)
                {
                    if (pou.ReturnValue != null)
                    {
                        ioAddress.Add(pou.ReturnValue.DisplayedAddress);
                    }

                    if (pou.Parameters != null)
                    {
                        ioAddress.AddRange(pou.Parameters.Select(parameter => parameter.DisplayedAddress));
                    }

                    if (pou.Variables != null)
                    {
                        ioAddress.AddRange(pou.Variables.Select(variable => variable.DisplayedAddress));
                    }
                }
                
                // Sorted longest first. The check below uses exact string equality, so a match
                // must equal a declared address in full.
                ioAddress = ioAddress.OrderByDescending(io => io.Length).ToList();
                foreach (var rung in pou.RungEntities)
                {
                    var expressions = new List<string>();
                    // Ladder rungs contribute the non-empty descriptor, comparison, operation and
                    // for expressions of their elements. IL rungs contribute every instruction
                    // line.
                    if (rung.IsLadderSelected)
                    {
                        expressions.AddRange(rung.LadderElements.Where(l => !string.IsNullOrEmpty(l.Descriptor)).Select(l => l.Descriptor));
                        expressions.AddRange(rung.LadderElements.Where(l => !string.IsNullOrEmpty(l.ComparisonExpression)).Select(l => l.ComparisonExpression));
                        expressions.AddRange(rung.LadderElements.Where(l => !string.IsNullOrEmpty(l.OperationExpression)).Select(l => l.OperationExpression));
                        expressions.AddRange(rung.LadderElements.Where(l => !string.IsNullOrEmpty(l.ForExpression)).Select(l => l.ForExpression));
                    }
                    else
                    {
                        expressions.AddRange(rung.InstructionLines.Select(il => il.InstructionLine));
                    }

                    foreach (var expression in expressions)
                    {
                        // A match is a % not preceded by a word character, then word characters,
                        // any dots, any colons, and at least one more word character. In "LD
                        // %I0.3" it finds "%I0.3"; "x%M1" is skipped because x precedes the %.
                        const string Pattern = @"(?<!\w)%\w+\.*:*\w+";
                        var matches = Regex.Matches(expression, Pattern);
                        foreach (var match in matches)
                        {
                            var dollarMatch = match.ToString();
                            // Undeclared addresses are collected under the POU name, each only
                            // once. A rung using %MW5 twice in a POU that declares none of them
                            // records %MW5 a single time.
                            if (dollarMatch.StartsWith("%") && !ioAddress.Contains(dollarMatch))
                            {
                                if (warnings.ContainsKey(pou.Name))
                                {
                                    if (!warnings[pou.Name].Contains(dollarMatch))
                                    {
                                        warnings[pou.Name].Add(dollarMatch);
                                    }
                                }
                                else
                                {
                                    warnings.Add(pou.Name, new List<string> { dollarMatch });
                                }
                            }
                        }
                    }
                }
            }

            // The gathered warnings for all POUs are shown together, or Ok is returned without a
            // dialog when there are none.
            return this.ShowGlobalVariableWarning(warnings);
        }

        /// <summary>
        /// Runs the same scan for user function blocks, with a wider declared set.
        /// </summary>
        public QuestionResponses ShowUdfbGlobalVariableWarning(IEnumerable<UserFunctionBlockPou> userFunctionBlockPous)
        {
            SECursor.OverrideCursor = null;

            var warnings = new Dictionary<string, List<string>>();

            foreach (var pou in userFunctionBlockPous)
            {
                var ioAddress = new List<string>();

                if (pou != null)
                {
                    // Inputs and outputs are declared by name with a % prefix added, so an input
                    // named IN1 counts as %IN1.
                    ioAddress.AddRange(pou.Inputs.Select(input => "%" + input.Name));
                    ioAddress.AddRange(pou.Outputs.Select(output => "%" + output.Name));
                    if (pou.ReturnValue != null)
                    {
                        ioAddress.Add(pou.ReturnValue.DisplayedAddress);
                    }

                    if (pou.Parameters != null)
                    {
                        ioAddress.AddRange(pou.Parameters.Select(parameter => parameter.DisplayedAddress));
                    }

                    if (pou.Variables != null)
                    {
                        ioAddress.AddRange(pou.Variables.Select(variable => variable.DisplayedAddress));
                    }

                    if (pou.TemplateFunctionBlocks != null)
                    {
                        // Template function block addresses also count as declared, so their uses
                        // raise no warning.
                        ioAddress.AddRange(pou.TemplateFunctionBlocks.Select(templateFb => templateFb.TemplateAddress));
                    }
                }

                // Same ordering and exact-match check as for user functions.
                ioAddress = ioAddress.OrderByDescending(io => io.Length).ToList();
                foreach (var rung in pou.RungEntities)
                {
                    var expressions = new List<string>();
                    if (rung.IsLadderSelected)
                    {
                        expressions.AddRange(rung.LadderElements.Where(l => !string.IsNullOrEmpty(l.Descriptor)).Select(l => l.Descriptor));
                        expressions.AddRange(rung.LadderElements.Where(l => !string.IsNullOrEmpty(l.ComparisonExpression)).Select(l => l.ComparisonExpression));
                        expressions.AddRange(rung.LadderElements.Where(l => !string.IsNullOrEmpty(l.OperationExpression)).Select(l => l.OperationExpression));
                        expressions.AddRange(rung.LadderElements.Where(l => !string.IsNullOrEmpty(l.ForExpression)).Select(l => l.ForExpression));
                    }
                    else
                    {
                        expressions.AddRange(rung.InstructionLines.Select(il => il.InstructionLine));
                    }

                    foreach (var expression in expressions)
                    {
                        // Same address pattern as for user functions.
                        const string Pattern = @"(?<!\w)%\w+\.*:*\w+";
                        var matches = Regex.Matches(expression, Pattern);
                        foreach (var match in matches)
                        {
                            var dollarMatch = match.ToString();
                            if (dollarMatch.StartsWith("%") && !ioAddress.Contains(dollarMatch))
                            {
                                if (warnings.ContainsKey(pou.Name))
                                {
                                    if (!warnings[pou.Name].Contains(dollarMatch))
                                    {
                                        warnings[pou.Name].Add(dollarMatch);
                                    }
                                }
                                else
                                {
                                    warnings.Add(pou.Name, new List<string> { dollarMatch });
                                }
                            }
                        }
                    }
                }
            }


            return this.ShowGlobalVariableWarning(warnings);
        }


        private QuestionResponses ShowGlobalVariableWarning(Dictionary<string, List<string>> warnings)
        {
            // One line per POU, formatted from UdfGlobalVarWarning with the addresses joined by ",
            // " first and the POU name second. A POU F with %M1 and %M2 gives one line built from
            // "%M1, %M2" and "F". With no warnings, no dialog appears and Ok is returned.
            if (warnings.Any())
            {
                var message = string.Join("\n", warnings.Select(w => string.Format(LocalizationResources.UdfGlobalVarWarning, string.Join(", ", w.Value), w.Key)));
                return DialogBoxHelper.Ask(message, LocalizationResources.lblInfoWindow, QuestionResponses.Ok, this);
            }

            return QuestionResponses.Ok;
        }

        public void BringIntoView(double localOffset)
        {
            // Scrolling is requested by publishing an event with the offset rather than by calling
            // a grid directly.
            PresenterHelper.Publish<VirtualizingGridBringIntoViewEvent, VirtualizingGridBringIntoViewArgs>(
                new VirtualizingGridBringIntoViewArgs(localOffset));
        }

        public void AlertBadPasswordConfirmation()
        {
            // Focus returns to the workspace after the message.
            DialogBoxHelper.Display(LocalizationResources.dlgBadConfirmationPassword, LocalizationResources.dlgRemarkTitle, InformationLevel.Information);
            this.Focus();
        }

        public void AlertBadPasswordExpression(int minLenght, int maxLenght)
        {
            // The length limits fill the resource message's placeholders in order: the minimum as
            // {0} and the maximum as {1}.
            var message = string.Format(LocalizationResources.dlgBadExpressionPassword, minLenght, maxLenght);
            DialogBoxHelper.Display(message, LocalizationResources.dlgRemarkTitle, InformationLevel.Information);
            this.Focus();
        }

        public bool AskPassword(PasswordType type, Func<string, bool> passwordVerifier)
        {
            // The dialog and the check are handled by PasswordView; the verifier decides whether
            // an entered password is accepted.
            return PasswordView.AskPassword(type, passwordVerifier);
        }

        public bool ConfirmIncreaseColumnCountForConversion(int minColumn)
        {
            bool response = ProgramViewDialogHelper.ConfirmIncreaseColumnCountForConversion(minColumn);

            // Focus returns to the workspace before the user's choice is returned.
            this.Focus();

            return response;
        }

        public bool HasFocus(CopyType copyType)
        {
            // Looks at the element focused in the main window's focus scope and decides by the
            // type of its DataContext. Diagram and Program both need a GrafcetPresenter, Rung a
            // RungController, InstructionLine an InstructionLineViewModel and SfcStep an
            // IlLadderRungTreeItemViewModel. Any other copy type, no focused FrameworkElement, or
            // a null DataContext gives false.
            IInputElement fe = FocusManager.GetFocusedElement(Application.Current.MainWindow);
            FrameworkElement element = fe as FrameworkElement;

            if (element != null && element.DataContext != null)
            {
                switch (copyType)
                {
                    case CopyType.Diagram:
                    case CopyType.Program:
                        return element.DataContext is GrafcetPresenter;
                    case CopyType.Rung:
                        return element.DataContext is RungController;
                    case CopyType.InstructionLine:
                        return element.DataContext is InstructionLineViewModel;
                    case CopyType.SfcStep:
                        return element.DataContext is IlLadderRungTreeItemViewModel;

                    default:
                        break;
                }
            }

            return false;
        }

        public string GetPropertyLocalizableName(ProgramTreeItemType treeItemType, string propertyName)
        {
            return PropertiesToLocalizableResources.ConvertPropertyNameToLocalizableRessources(treeItemType, propertyName);
        }

        public void Display(string message, string title, InformationLevel level)
        {
            // Focus returns to the workspace after the dialog closes.
            DialogBoxHelper.Display(message, title, level);
            this.Focus();
        }

        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            // Message and title are resource keys looked up in LocalizationResources, not display
            // text.
            var localizedTitle = LocalizationResources.ResourceManager.GetString(title);
            var localizedMessage = LocalizationResources.ResourceManager.GetString(message);
            return DialogBoxHelper.Ask(localizedMessage, localizedTitle, possibleResponses, this);
        }

        public QuestionResponses Ask(string message, object[] t, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            var localizedTitle = LocalizationResources.ResourceManager.GetString(title);
            // The looked-up message is a format string filled from t. A resource "Delete {0}?"
            // with t = { "Rung 3" } gives "Delete Rung 3?".
            var localizedMessage = string.Format(LocalizationResources.ResourceManager.GetString(message), t);
            return DialogBoxHelper.Ask(localizedMessage, localizedTitle, possibleResponses, this);
        }

        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            // The report is shown with the main window as owner; allowSave is passed on to the
            // helper.
            ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
        }

        public bool ShowReportMessagesWithConfirmation(IEnumerable<ReportMessage> messages, string title, bool askConfirmation)
        {
            // The caller gets the helper's answer as is, with the main window as owner.
            return ReportMessageHelper.ShowReportMessagesWithConfirmation(
                messages,
                Application.Current.MainWindow,
                title,
                askConfirmation);
        }

        public bool ConfirmIncreaseColumnCount()
        {
            // Focus returns to the workspace before the user's choice is returned.
            bool response = ProgramViewDialogHelper.ConfirmIncreaseColumnCount();
            this.Focus();
            return response;
        }

        public void AskApplyMappingChanges()
        {
            // When pending mapping changes can be applied, the user chooses: Yes applies them all,
            // and any other answer cancels them if cancelling is allowed. With nothing to apply,
            // pending changes are cancelled when the cancel command allows it.
            if (this._presenter.ApplyAllCommand != null
                && this._presenter.ApplyAllCommand.CanExecute(null))
            {
                var response = this.Ask(
                    "dlgApplyMappingChanges",
                    "dlgRemarkTitle",
                    InformationLevel.Warning,
                    QuestionResponses.YesNo);
                if (response == QuestionResponses.Yes)
                {
                    this._presenter.ApplyAllCommand.Execute(null);
                    this.Focus();
                }
                else
                {
                    if (this._presenter.CancelAllCommand != null
                        && this._presenter.CancelAllCommand.CanExecute(null))
                    {
                        this._presenter.CancelAllCommand.Execute(null);
                        this.Focus();
                    }
                }
            }
            else
            {
                if (this._presenter.CancelAllCommand != null
                    && this._presenter.CancelAllCommand.CanExecute(null))
                {
                    this._presenter.CancelAllCommand.Execute(null);
                    this.Focus();
                }
            }
        }

        public QuestionResponses AskApplyMappingChangesBeforeCopyPaste()
        {
            // Returns the user's Yes, No or Cancel answer only when there are changes to apply.
            // Otherwise it returns Yes with no dialog, so the copy or paste can go ahead.
            if (this._presenter.ApplyAllCommand != null
                && this._presenter.ApplyAllCommand.CanExecute(null))
            {
                return this.Ask(
                    "dlgAskApplyMappingChangesBeforeCopyPaste",
                    "dlgRemarkTitle",
                    InformationLevel.Warning,
                    QuestionResponses.YesNoCancel);
            }

            this.Focus();
            return QuestionResponses.Yes;
        }

        public string AskExportWatchListFilename(string fileName)
        {
            var dialog = new SaveFileDialog
            {
                CheckFileExists = false,
                CheckPathExists = true,
                Filter = CommonLocalizationResources.ExportWatchListFileName + "|*.smbf",
                FileName = fileName ?? CommonLocalizationResources.ExportWatchListDefaultFileName
            };
            return this.AskExportFilename(dialog);
        }

        public string AskExportPouFilename(string fileName)
        {
            // A null or empty name gives the default POU file name; any other name passes through
            // FileHelper.CleanFilename first.
            var dialog = new SaveFileDialog
                             {
                                 CheckFileExists = false,
                                 CheckPathExists = true,
                                 Filter = CommonLocalizationResources.ExportPouFileName + "|*.smbf",
                                 FileName =
                                     string.IsNullOrEmpty(fileName)
                                         ? CommonLocalizationResources.ExportPouDefaultFileName
                                         : FileHelper.CleanFilename(fileName)
                             };
            return this.AskExportFilename(dialog);
        }

        private string AskExportFilename(SaveFileDialog fileDialog)
        {
            var result = fileDialog.ShowDialog();
            this.Focus();

            if (result.HasValue && result.Value && !string.IsNullOrEmpty(fileDialog.FileName))
            {
                // Substring(2) drops the leading "|*" and leaves ".smbf". A name that lacks it,
                // compared ignoring case, gets it appended: "prog" becomes "prog.smbf", while
                // "Prog.SMBF" is kept. A cancelled dialog or an empty name gives null.
                const string Extension = "|*.smbf";
                var extension = Extension.Substring(2);
                return fileDialog.FileName.EndsWith(extension, StringComparison.CurrentCultureIgnoreCase) ? fileDialog.FileName : fileDialog.FileName + extension;
            }

            return null;
        }

        public string AskImportFilename()
        {
            var dialog = new OpenFileDialog
            {
                CheckFileExists = true,
                CheckPathExists = true,
                Multiselect = false,
                Filter = CommonLocalizationResources.ExportPouFileName + "|*.smbf",
            };
            var result = dialog.ShowDialog();
            this.Focus();
            // Null when the dialog is cancelled or returns no name; focus returns to the workspace
            // in both cases.
            return (result == true && !string.IsNullOrEmpty(dialog.FileName)) ? dialog.FileName : null;
        }

        /// <summary>
        /// Forwards key events from both preview handlers to the presenter, together with whether
        /// the pointer is over the program editor, unless the key belongs to an editing control.
        /// </summary>
        private void PublishKeyEvent(System.Windows.Input.KeyEventArgs args)
        {
            // Filtering applies only when the selected POU controller is an IlLadderController
            // with a selected rung; otherwise every key event reaches the presenter.
            var controller = this._presenter != null ? this._presenter.SelectedPouController as IlLadderController : null;

            if (controller != null && controller.SelectedRung != null)
            {
                // Non-Tab keys in a text box stay with that text box when the rung is in ladder
                // mode, or when the box is bound to the rung itself in IL mode.
                if (args.Key != System.Windows.Input.Key.Tab && args.OriginalSource is TextBox)
                {
                    if (controller.SelectedRung.IsLadderSelected
                        || (!controller.SelectedRung.IsLadderSelected && (args.OriginalSource as TextBox).DataContext is RungController))
                    {
                        return;
                    }
                }

                // Keys on list items whose data is a plain string, and on controls bound to a data
                // configuration view model, are not forwarded either.
                if (args.OriginalSource is ListBoxItem && ((ListBoxItem)args.OriginalSource).DataContext is string)
                {
                    return;
                }

                var dest = args.OriginalSource as Control;
                if (dest != null && dest.DataContext is IDataConfigurationViewModel)
                {
                    return;
                }
            }

            if (this._presenter != null)
            {
                // Same inside-editor test as for mouse presses, using the pointer position at the
                // moment of the key event, not the focused element.
                var insideProgramEditor =
                    (Mouse.GetPosition(this).Y <= this.programEditor.ActualHeight
                    && Mouse.GetPosition(this).X <= this.programEditor.ActualWidth);
                this._presenter.OnProgramEditorKeyUpOrDown(new ProgramKeyEventArgs(args, insideProgramEditor));
            }
        }
    }
}
