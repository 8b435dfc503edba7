/*
 * Hosts one rung of the program editor, bound to a RungController through its DataContext, and
 * serves as that controller's view. On load it walks the visual tree to find the enclosing
 * ProgramEditor and PouView, takes their presenter and IlLadderController, and subscribes to the
 * IL grid, the POU view and the controller; on unload it removes those subscriptions and drops
 * every reference. While loaded it keeps InstructionLinesItemSizes in step with the instruction
 * collection, one fixed line height per instruction, and reports the visible instruction range to
 * the rung controller for monitoring. The other members answer the controller: they show notices
 * and questions in modal dialogs and restore focus afterwards, forward ladder drawing calls to the
 * LadderPanel, and raise the copy, cut and paste animation events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Practices.ServiceLocation;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Dialog;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Symbols;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Virtualization;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.IL;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using RungController = JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.RungController;
using UserControl = System.Windows.Controls.UserControl;
using LocalizationResources = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources;
using CommonLocalizationResources = JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{
    /// <summary>
    /// Interaction logic for RungControl.xaml
    /// </summary>
    public partial class RungControl : UserControl, IRungView
    {
        #region dependency properties

        /// <summary>
        /// Identifies the <see cref="IsSelected"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(RungControl), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="IsSubselected"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSubselectedProperty =
           DependencyProperty.Register("IsSubselected", typeof(bool), typeof(RungControl), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="InstructionLinesItemSizes"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty InstructionLinesItemSizesProperty =
            DependencyProperty.Register(
                "InstructionLinesItemSizes",
                typeof(ObservableCollection<double>),
                typeof(RungControl));

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is subselected.
        /// </summary>
        /// <value><c>true</c> if this instance is subselected; otherwise, <c>false</c>.</value>
        public bool IsSubselected
        {
            get { return (bool)GetValue(IsSubselectedProperty); }
            set { SetValue(IsSubselectedProperty, value); }
        }

        /// <summary>
        /// Holds one height per instruction line, in the same order as the IL grid's items; the
        /// setter is private, so only SynchronizeItemSizes and ResetItemSizes replace the instance.
        /// </summary>
        public ObservableCollection<double> InstructionLinesItemSizes
        {
            get { return (ObservableCollection<double>)GetValue(InstructionLinesItemSizesProperty); }
            private set { SetValue(InstructionLinesItemSizesProperty, value); }
        }


        #endregion

        #region events

        /// <summary>
        /// Raised on CopyNotification by StartIlAnimation; bubbling lets ancestors of that element
        /// handle it as well.
        /// </summary>
        public static readonly RoutedEvent StartCopyEvent = EventManager.RegisterRoutedEvent(
            "StartCopy"
            , RoutingStrategy.Bubble
            , typeof(RoutedEventHandler)
            , typeof(RungControl));

        /// <summary>
        /// Registered with direct routing, so it reaches only handlers attached to the element it
        /// is raised on, CutNotification, while the copy and paste events bubble.
        /// </summary>
        public static readonly RoutedEvent StartCutEvent = EventManager.RegisterRoutedEvent(
            "StartCut"
            , RoutingStrategy.Direct
            , typeof(RoutedEventHandler)
            , typeof(RungControl));

        public static readonly RoutedEvent StartPasteEvent = EventManager.RegisterRoutedEvent(
            "StartPaste",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(RungControl));

        /// <summary>
        /// Handlers are stored on this control through AddHandler and run when the routed event
        /// reaches it.
        /// </summary>
        public event RoutedEventHandler StartCopy
        {
            add { AddHandler(StartCopyEvent, value); }
            remove { RemoveHandler(StartCopyEvent, value); }
        }

        public event RoutedEventHandler StartCut
        {
            add { AddHandler(StartCutEvent, value); }
            remove { RemoveHandler(StartCutEvent, value); }
        }

        public event RoutedEventHandler StartPaste
        {
            add { AddHandler(StartPasteEvent, value); }
            remove { RemoveHandler(StartPasteEvent, value); }
        }
        #endregion


        #region interface impl

        /// <summary>
        /// Gives the LadderPanel's row count once OnLoaded has found the panel; before that, or
        /// after Unloaded clears it, a fixed 255 is returned.
        /// </summary>
        public int LadderRowsCount
        {
            get
            {
                if (_ladderPanel != null)
                {
                    return _ladderPanel.RowsCount;
                }
                return 255;
            }
        }

        /// <summary>
        /// True between the PouView's ContextMenuOpening and ContextMenuClosing, as tracked by the
        /// handlers OnLoaded subscribes; GetCurrentCell relies on it.
        /// </summary>
        public bool IsContextMenuOpen
        {
            get
            {
                return _isContextMenuOpen;
            }
        }
        #endregion

        #region Own fields

        /// <summary>
        /// Instruction view models the IL grid showed on its last visual change; when nothing is
        /// visible, its emptiness decides whether monitoring must stop.
        /// </summary>
        private readonly List<InstructionLineViewModel> _visibleInstructions = new List<InstructionLineViewModel>();

        /// <summary>
        /// Instruction collection observed for add, remove and reset; taken from
        /// IlContainer.ItemsSource and unsubscribed whenever it is replaced or the control unloads.
        /// </summary>
        private ObservableCollection<InstructionLineViewModel> _instructionsCollection;

        private ProgramWorkspacePresenter _programWorkspace;

        /// <summary>
        /// Controller of the enclosing PouView, found by FindMainPresenter; its PropertyChanged
        /// drives the selection flags and the editor width.
        /// </summary>
        private IlLadderController _pouController;
        private ProgramEditor _programEditor;
        /// <summary>
        /// The rung this control shows, taken from DataContext; the control registers itself as
        /// that rung's AttachedView.
        /// </summary>
        private RungController _rungController;

        private LadderPanel _ladderPanel;
        private PouView _pouView;
        /// <summary>
        /// Mouse position relative to the LadderPanel saved when the POU context menu opened, so
        /// menu commands act on the cell that was right-clicked and not on the cell under the menu.
        /// </summary>
        private Point _contextMenuPosition;
        /// <summary>
        /// Row index under the mouse when the IL grid's context menu opened, or -1 when no such
        /// menu is open; ShowCrossRefFromIl compares it with instruction serial numbers.
        /// </summary>
        private int _contextMenuLignPositionInVirtualizeGrid = -1;
        private bool _isContextMenuOpen;
        private bool _isLoaded;

        private ILadderIlViewportMonitor _instructionViewportMonitor;


        #endregion

        /// <summary>
        /// Set by Notify and Ask for the duration of their modal dialog, so other code can tell
        /// that a message box is on screen.
        /// </summary>
        public bool MessageDialogBoxOpened
        {
            get;
            set;
        }

        public ILadderIlViewportMonitor InstructionViewportMonitor
        {
            get
            {
                // Created on first access and then kept for the life of the control.
                return _instructionViewportMonitor ?? (_instructionViewportMonitor = new LadderIlViewportMonitor(this));
            }
        }

        public RungControl()
        {
            InitializeComponent();

            // Needed so the Focus calls made after dialogs and header clicks can move keyboard
            // focus to this control.
            Focusable = true;

            // Starts empty so bindings have an instance before any instruction collection is
            // found.
            InstructionLinesItemSizes = new ObservableCollection<double>();

            // Loaded and Unloaded can fire more than once as the control enters and leaves the
            // visual tree; the two handlers subscribe and unsubscribe symmetrically.
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;

            // A new DataContext rebinds the rung controller and recomputes the selection flags.
            DataContextChanged += OnRungControlDataContextChanged;

            _header.PreviewMouseDown += OnHeaderPreviewMouseDown;
            _header.MouseDown += OnHeaderMouseDown;

            PreviewMouseDown += OnPreviewMouseDown;

            // Clicking the status icon switches the workspace to the POU editor, publishes a rung
            // selection for the program tree and shows this rung's messages; nothing happens until
            // both controllers are known after load.
            statusIcon.MouseLeftButtonDown +=
                (s, e) =>
                {
                    if (_rungController != null && _pouController != null)
                    {
                        ProgramWorkspacePresenter.DisplayView(WorkspaceViewType.DisplayPouEditor);
                        var eventArgs = new ProgramTreeSelectionChangeEventArgs
                        {
                            ProgramTreeItemType = ProgramTreeItemType.Rung,
                        };

                        PresenterHelper.Publish<ProgramWorkspaceViewChangedEvent, ProgramTreeSelectionChangeEventArgs>(eventArgs);
                        ProgramWorkspacePresenter.ShowMessages(_rungController);
                    }
                };
        }

        /// <summary>
        /// Runs in the tunnelling phase, before child elements handle the click.
        /// </summary>
        private void OnPreviewMouseDown(object sender, RoutedEventArgs e)
        {

            // A right-click on a rung other than the selected one selects it first, so a context
            // menu opened by the same click acts on this rung; when no rung is selected at all,
            // selection is left as it is.
            if (System.Windows.Input.Mouse.RightButton == MouseButtonState.Pressed &&
                _pouController != null && _rungController != null &&
                _pouController.SelectedRung != null && _pouController.SelectedRung != _rungController)
            {
                _pouController.SelectedRung = _rungController;
            }

            var clickedElement = e.OriginalSource as FrameworkElement;

            // Only a click whose original source is the element named globalBorder itself, not a
            // child inside it, clears the selection.
            if (clickedElement != null && clickedElement.Name == "globalBorder")
            {
                ReleaseAllSelectedItems();
            }
        }

        /// <summary>
        /// Being a bubbling handler, it runs only if no element inside the header marked the click
        /// handled.
        /// </summary>
        private void OnHeaderMouseDown(object sender, MouseButtonEventArgs e)
        {
            ReleaseAllSelectedItems();
        }

        private void OnHeaderPreviewMouseDown(object sender, RoutedEventArgs e)
        {
            // Taking focus while a combo dropdown is open or a text box is in edit mode would pull
            // focus away from that editor, so the click is left alone then.
            if (languageCombo.IsDropDownOpen || labeltypeCbx.IsDropDownOpen || labelTbx.EditionMode || nameTbx.EditionMode)
            {
                return;
            }

            Focus();
        }

        /// <summary>
        /// Undoes what OnLoaded and FindMainPresenter set up: handlers are removed and all
        /// references dropped, so the controllers and views no longer hold this control through
        /// their events and the next Loaded resolves everything afresh.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            _isLoaded = false;

            if (IlContainer != null)
            {
                IlContainer.ContextMenuOpening -= OnVirtualizeInstructionGridContextMenuOpening;
                IlContainer.ContextMenuClosing -= OnVirtualizeInstructionGridContextMenuClosing;
                IlContainer.ItemsSourceChanged -= OnIlContainerItemsSourceChanged;
                IlContainer.VisualChanged -= OnIlContainerVisualChanged;
            }

            if (_pouView != null)
            {
                _pouView.ContextMenuOpening -= OnPouContextMenuOpening;
                _pouView.ContextMenuClosing -= OnPouContextMenuClosing;
            }

            if (_rungController != null)
            {
                // Detaches this view so the rung controller stops calling into a control that has
                // left the tree.
                _rungController.AttachedView = null;
            }

            if (_instructionsCollection != null)
            {
                _instructionsCollection.CollectionChanged -= OnInstructionsCollectionChanged;
                // Cleared so the next OnLoaded takes whatever ItemsSource the grid has by then.
                _instructionsCollection = null;
            }

            if (_pouController != null)
            {
                _pouController.PropertyChanged -= OnIlLadderControllerPropertyChanged;
            }

            _pouView = null;
            _rungController = null;
            _pouController = null;
            ProgramWorkspacePresenter = null;
            _ladderPanel = null;
            _programEditor = null;
        }

        /// <summary>
        /// The old collection is unsubscribed first, so a collection the grid no longer shows
        /// cannot keep changing the sizes.
        /// </summary>
        private void OnIlContainerItemsSourceChanged(object sender, EventArgs e)
        {
            if (_instructionsCollection != null)
            {
                _instructionsCollection.CollectionChanged -= OnInstructionsCollectionChanged;
            }

            // Without a DataContext the field keeps the old, now unsubscribed reference and the
            // sizes stay as they are.
            if (IlContainer.DataContext == null)
            {
                return;
            }

            _instructionsCollection = IlContainer.ItemsSource as ObservableCollection<InstructionLineViewModel>;
            if (_instructionsCollection != null)
            {
                _instructionsCollection.CollectionChanged += OnInstructionsCollectionChanged;

                // Rebuilds the sizes with one entry per instruction of the new collection.
                SynchronizeItemSizes();
            }
        }

        /// <summary>
        /// Called when the IL grid's visible region changes; tells the rung controller which range
        /// of instructions to monitor.
        /// </summary>
        private void OnIlContainerVisualChanged(object sender, EventArgs e)
        {
            if (_pouController == null)
            {
                return;
            }

            var visibleItemParts = IlContainer.GetVisibleItemParts();

            if (visibleItemParts.Any())
            {
                // The smallest serial number among the visible instructions starts the monitored
                // range and their count gives its length; e.g. visible serial numbers 5, 3 and 4
                // lead to UpdateMonitoredDescriptors(3, 3).
                var firstItemSerialNumber = -1;

                var descriptorInstructions = new List<InstructionLineViewModel>();

                foreach (var visibleItemPart in visibleItemParts)
                {
                    var instruc = visibleItemPart.DataItem as InstructionLineViewModel;
                    // Visible parts whose data item is not an instruction line are skipped and not
                    // counted.
                    if (instruc != null)
                    {
                        descriptorInstructions.Add(instruc);
                        firstItemSerialNumber = firstItemSerialNumber == -1 ?
                            instruc.SerialNumber : Math.Min(firstItemSerialNumber, instruc.SerialNumber);
                    }
                }

                // If no visible part holds an instruction line, this call receives -1 and 0.
                _rungController.UpdateMonitoredDescriptors(firstItemSerialNumber, descriptorInstructions.Count);

                _visibleInstructions.Clear();
                _visibleInstructions.AddRange(descriptorInstructions);
            }
            else if (_visibleInstructions.Any())
            {
                // Only remove instructions if it is not the Ladder that has been shown
                var rungController = IlContainer.DataContext as RungController;
                // With nothing visible after instructions were visible, monitoring stops only when
                // the rung is not showing its ladder view; the list is cleared either way.
                if (rungController != null && !rungController.IsLadderSelected)
                {
                    _rungController.StopMonitoring();
                }
                
                _visibleInstructions.Clear();
            }
        }

        /// <summary>
        /// Mirrors each change of the instruction collection onto InstructionLinesItemSizes,
        /// keeping both lists the same length and order.
        /// </summary>
        private void OnInstructionsCollectionChanged(object sender,
           NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    OnInstructionsCollectionDataAdded(e.NewStartingIndex, e.NewItems.Count);
                    break;

                case NotifyCollectionChangedAction.Remove:
                    OnInstructionsCollectionDataRemoved(e.OldStartingIndex, e.OldItems);
                    break;

                case NotifyCollectionChangedAction.Reset:
                    OnInstructionsCollectionResetted();
                    break;

                // Replace and Move leave the item count unchanged, and every entry holds the same
                // height, so the sizes need no change.
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                    break;

                default:
                    ResetItemSizes();
                    break;
            }
        }

        private void OnInstructionsCollectionResetted()
        {
            // Sizes are emptied; entries come back through later Add notifications or a new
            // ItemsSource.
            ResetItemSizes();
        }

        private void OnInstructionsCollectionDataRemoved(int startingIndex, IList removedItems)
        {
            // Removes at the same index once per removed item, because each removal shifts the
            // following entries down; e.g. removing 2 items from index 3 drops the entries at 3
            // and 4.
            for (var i = 0; i < removedItems.Count; i++)
            {
                InstructionLinesItemSizes.RemoveAt(startingIndex);
            }
        }

        private void OnInstructionsCollectionDataAdded(int startingIndex, int count)
        {
            // Inserts one default line height per added item at consecutive positions; e.g. 2
            // items added at index 4 fill positions 4 and 5 and push the old entry at 4 to 6.
            for (var i = 0; i < count; i++)
            {
                InstructionLinesItemSizes.Insert(startingIndex + i, ILEditorSettings.InstructionLineHeight);
            }
        }

        private void OnRungControlDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateFromDataContext();

            UpdateIsSelected();
        }

        /// <summary>
        /// Reacts to the IlLadderController subscribed in FindMainPresenter: a new SelectedRung
        /// recomputes this rung's selection flags, a new ColumnCount resizes the editor border.
        /// </summary>
        private void OnIlLadderControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedRung")
            {
                UpdateIsSelected();
            }
            else if (e.PropertyName =="ColumnCount")
            {
                // Width is one cell width per column plus 10; e.g. 11 columns of 50 units give
                // 560.
                editorBorder.Width = (_pouController.ColumnCount * LadderSettings.CellWidth) + 10;
            }
        }

        /// <summary>
        /// Resolves controllers and visual neighbours, sizes the editor and subscribes to events;
        /// each step checks existing state or removes a handler before adding it, so repeated
        /// Loaded events leave one subscription each.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs ev)
        {
            // Controller references survive until Unloaded, so the tree walk runs only on the
            // first load or after an unload.
            if (_pouController == null)
            {
                FindMainPresenter();
            }

            UpdateFromDataContext();

            // Without a controller or a POU, the default column count from LadderSettings sets the
            // width.
            if (_pouController == null || _pouController.Pou == null)
            {
                editorBorder.Width = (LadderSettings.ColumnCount * LadderSettings.CellWidth) + 10;
            }
            else
            {
                editorBorder.Width = (_pouController.ColumnCount * LadderSettings.CellWidth) + 10;
            }

            if (_ladderPanel == null)
            {
                // The panel is searched among descendants, so it is found only once the template
                // has been applied.
                _ladderPanel = this.FindVisualChild<LadderPanel>();
            }

            if (_pouView == null)
            {
                _pouView = this.FindVisualAncestor<PouView>();
            }

            // Removing before adding keeps a single subscription when Loaded fires again on the
            // same view.
            if (_pouView != null)
            {
                _pouView.ContextMenuOpening -= OnPouContextMenuOpening;
                _pouView.ContextMenuClosing -= OnPouContextMenuClosing;
                _pouView.ContextMenuOpening += OnPouContextMenuOpening;
                _pouView.ContextMenuClosing += OnPouContextMenuClosing;
            }

            if (IlContainer != null)
            {
                IlContainer.ContextMenuOpening -= OnVirtualizeInstructionGridContextMenuOpening;
                IlContainer.ContextMenuClosing -= OnVirtualizeInstructionGridContextMenuClosing;
                IlContainer.ItemsSourceChanged -= OnIlContainerItemsSourceChanged;
                IlContainer.VisualChanged -= OnIlContainerVisualChanged;

                IlContainer.ContextMenuOpening += OnVirtualizeInstructionGridContextMenuOpening;
                IlContainer.ContextMenuClosing += OnVirtualizeInstructionGridContextMenuClosing;
                IlContainer.ItemsSourceChanged += OnIlContainerItemsSourceChanged;
                IlContainer.VisualChanged += OnIlContainerVisualChanged;
            }


            // Selection flags are computed only after the controller has been resolved above.
            UpdateIsSelected();

            // Picks up the instruction collection when the grid already had its ItemsSource before
            // the ItemsSourceChanged subscription above existed.
            if (_instructionsCollection == null)
            {
                _instructionsCollection = IlContainer.ItemsSource as ObservableCollection<InstructionLineViewModel>;
                if (_instructionsCollection != null)
                {
                    _instructionsCollection.CollectionChanged += OnInstructionsCollectionChanged;

                    SynchronizeItemSizes();
                }
            }

            if (_isLoaded)
            {
                return;
            }

            _isLoaded = true;
        }

        /// <summary>
        /// Back to -1, so ShowCrossRefFromIl falls back to the selected instructions.
        /// </summary>
        private void OnVirtualizeInstructionGridContextMenuClosing(object sender, ContextMenuEventArgs e)
        {
            _contextMenuLignPositionInVirtualizeGrid = -1;
        }

        private void OnVirtualizeInstructionGridContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            _contextMenuLignPositionInVirtualizeGrid =
                (int)Math.Floor(Mouse.GetPosition(IlContainer).Y / ILEditorSettings.InstructionLineHeight);
        }

        private void OnPouContextMenuClosing(object sender, ContextMenuEventArgs e)
        {
            _isContextMenuOpen = false;
        }

        /// <summary>
        /// The position is taken relative to the LadderPanel, the space in which GetCell looks up
        /// cells.
        /// </summary>
        private void OnPouContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            _isContextMenuOpen = true;
            _contextMenuPosition = Mouse.GetPosition(_ladderPanel);
        }

        /// <summary>
        /// Gives the combo box keyboard focus when it is clicked.
        /// </summary>
        private void OnComboPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var combo = sender as ComboBox;
            if (combo != null)
            {
                combo.Focus();
            }
        }

        #region messages

        /// <summary>
        /// Shows a Yes/No question with the address and symbol inserted into the localized text;
        /// returns true only for Yes.
        /// </summary>
        public bool AskCreateAssociation(string address, string symbol)
        {
            var terminalText = string.Format(CultureInfo.CurrentCulture, LocalizationResources.dlgAssociateSymbol, address, symbol);

            return Ask(terminalText);
        }

        /// <summary>
        /// Lets the user pick one of the available descriptors for the symbol; an empty string
        /// means no usable choice was made.
        /// </summary>
        public string ChooseDescriptor(string symbol, IEnumerable<string> availableDescriptors)
        {
            var noticeText = string.Format(CultureInfo.CurrentCulture, LocalizationResources.dlgChooseDescriptorToAssociateWithSymbol, symbol);
            var content = new ChooseDescriptorDialogContent(noticeText, availableDescriptors);

            var response = DialogBoxHelper.Ask(content, LocalizationResources.dlgRemarkTitle, QuestionResponses.YesNoCancel, this);

            // Return response is meaningful only if YES clicked and descriptor is valid
            if (response == QuestionResponses.Yes && content.IsDescriptorValid)
            {
                return content.SelectedDescriptor;
            }

            return string.Empty;
        }

        public void NotifyIncorrectDescriptor(string descriptor)
        {
            Notify(string.Format(CultureInfo.CurrentCulture, LocalizationResources.dlgIncorrectDescriptor, descriptor));
        }

        public void NotifyIncorrectSymbol(string symbol)
        {
            Notify(string.Format(CultureInfo.CurrentCulture, LocalizationResources.dlgIncorrectSymbol, symbol));
        }

        public void NotifyInvalidSymbol(string symbol)
        {
            Notify(string.Format(CultureInfo.CurrentCulture, LocalizationResources.dlgInvalidSymbol, symbol));
        }

        public void NotifyTooLongSymbol(string symbol)
        {
            Notify(string.Format(CultureInfo.CurrentCulture, LocalizationResources.dlgTooLongSymbol, symbol));
        }

        /// <summary>
        /// Picks one of four texts: a label starting with % gives the invalid-label text, any other
        /// label the Grafcet step out-of-range text with the CPU's GrafcetBitsMax, and alreadyUsed
        /// replaces either with the already-used or already-defined text on the same % test; e.g.
        /// X9 with alreadyUsed false gives the out-of-range text.
        /// </summary>
        public void NotifyInvalidLabel(string label, bool alreadyUsed = false)
        {
            var content = string.Format(CultureInfo.CurrentCulture, LocalizationResources.dlgInvalidLabel, label);

            if (!label.StartsWith("%"))
            {
                // Reads the limit from the current project's PLC CPU, so a project has to be
                // loaded when a label without % is reported.
                var cpu = ProgramWorkspacePresenter.CurrentProject.HardwareConfiguration.Plc.Cpu;
                content = string.Format(CultureInfo.CurrentCulture,
                    CommonLocalizationResources.GrafcetStepOutOfRange,
                    label,
                    cpu.TechnicalConfiguration.GrafcetBitsMax);
            }

            if (alreadyUsed)
            {
                content = label.StartsWith("%")
                    ? string.Format(CultureInfo.CurrentCulture, LocalizationResources.dlgLabelAlreadyUsed, label)
                    : string.Format(CultureInfo.CurrentCulture, CommonLocalizationResources.GrafcetStepAlreadyDefined, label);
            }

            Notify(content);
        }

        /// <summary>
        /// Changes the language combo at ApplicationIdle priority, after pending layout and input
        /// work has run, so the change happens after this method returns.
        /// </summary>
        public void SelectLanguage(string language, bool forceCanConvert)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // With forceCanConvert, CanConvert is true only while the selection changes, so
                // code reacting synchronously to the combo's change sees conversion allowed; it is
                // set back to false right after.
                if (forceCanConvert)
                {
                    _rungController.CanConvert = true;
                }

                // Selects the element of RungController.Languages equal to the given name, so the
                // selected item is the instance from that list.
                languageCombo.SelectedItem = RungController.Languages[RungController.Languages.IndexOf(language)];

                if (forceCanConvert)
                {
                    _rungController.CanConvert = false;
                }
            }), DispatcherPriority.ApplicationIdle);
        }

        public void CancelDragging()
        {
            if (_ladderPanel != null)
            {
                _ladderPanel.CancelDragging();
            }
        }

        /// <summary>
        /// Puts each message on its own line, or a default text when there are none, adds the undo
        /// line when needUndo is set, and shows the result as an error.
        /// </summary>
        public void DisplayOnlineModificationErrors(List<string> messages, bool needUndo = false)
        {
            var message = new StringBuilder();

            if (messages == null || messages.Count == 0)
            {
                message.AppendLine(LocalizationResources.OnlineModifErrorDefaultMessage);
            }
            else
            {
                foreach (var msg in messages)
                {
                    message.AppendLine(msg);
                }
            }

            if (needUndo)
            {
                message.AppendLine(LocalizationResources.UndoOnlineModif);
            }

            Display(message.ToString(), LocalizationResources.OnlineModifErrorTitle, InformationLevel.Error);
        }

        public void DisplayInvalidOnlineModification()
        {
            // Warns with the rung entity's name inserted into the localized text.
            Display(string.Format(CultureInfo.CurrentCulture, LocalizationResources.LadderInvalidOnlineChange_CannotChangeRungSelection, _rungController.Entity.Name), LocalizationResources.InvalidOnlineModifTitle, InformationLevel.Warning);
        }

        #endregion

        #region ladder drawing

        /// <summary>
        /// Returns false while the ladder panel has not been found; otherwise the panel's own
        /// result.
        /// </summary>
        public bool CancelDrawing()
        {
            if (_ladderPanel != null)
            {
                return _ladderPanel.CancelDrawing();
            }

            return false;
        }

        public void StartDrawing()
        {
            if (_ladderPanel != null)
            {
                _ladderPanel.BeginDrawLine();
            }
        }

        /// <summary>
        /// The second argument is true when the selected tool places a comparator.
        /// </summary>
        public void DrawInDirection(DrawingDirection direction)
        {
            if (_ladderPanel != null)
            {
                _ladderPanel.DrawInDirection(direction, ProgramEditorContext.SelectedTool.ElementType == ProgramElementTypes.Comparator);
            }
        }

        public bool IsDrawing
        {
            get
            {
                return _ladderPanel != null && _ladderPanel.IsDrawing;
            }
        }

        /// <summary>
        /// Set from the ProgramEditor's DataContext by FindMainPresenter and cleared on unload.
        /// </summary>
        public ProgramWorkspacePresenter ProgramWorkspacePresenter
        {
            get
            {
                return _programWorkspace;
            }
            set
            {
                _programWorkspace = value;
            }
        }

        public void StopDrawing()
        {
            if (_ladderPanel != null)
            {
                _ladderPanel.EndDrawing();
            }
        }

        /// <summary>
        /// While the POU context menu is open the mouse is over the menu, so the position saved
        /// when it opened is used instead; returns null before the panel is found.
        /// </summary>
        public LadderCell GetCurrentCell()
        {
            if (_ladderPanel != null)
            {
                Point p;
                if (_pouView != null && _isContextMenuOpen)
                {
                    p = _contextMenuPosition;
                }
                else
                {
                    p = Mouse.GetPosition(_ladderPanel);
                }

                return _ladderPanel.GetCell(p);
            }

            return null;
        }

        #endregion

        #region CTRL+Z

        public QuestionResponses AskDeleteRungOnline(string title, string message)
        {
            return DialogBoxHelper.Ask(message, title, QuestionResponses.YesNo, this);
        }

        /// <summary>
        /// Focus returns to the rung after the dialog, whatever the answer.
        /// </summary>
        public bool ConfirmLostChanges(bool isDisconnecting)
        {
            var displayConfirmation = ProgramViewDialogHelper.ConfirmLostChanges(isDisconnecting);

            Focus();
            return displayConfirmation;
        }

        #endregion

        public void NotifyConversionErrors(List<DebugMessageViewModelBase> errorMessages)
        {
            Notify(LocalizationResources.dlgConversionErrors);
        }

        public bool NotifyConversionWarning(string message)
        {
            // The caller's message comes first, followed by the localized conversion-warning
            // question; true only for Yes.
            return Ask(string.Format(CultureInfo.CurrentCulture, "{0} {1}", message, LocalizationResources.dlgConversionWarnings));
        }

        public void DisplayOnlineIlErrors(string messages)
        {
            Notify(string.Format(CultureInfo.CurrentCulture, "{0} {1}", LocalizationResources.OnlineModifErrorDefaultMessage, messages));
        }

        public void DisplayMessage(string message)
        {
            Notify(message);
        }

        public void GiveFocus()
        {
            Focus();
        }

        /// <summary>
        /// Picks the instruction for the cross-reference: the row under the IL context menu if one
        /// opened, otherwise the single selected instruction; with none or several selected it
        /// returns without doing anything.
        /// </summary>
        public void ShowCrossRefFromIl()
        {
            InstructionLineViewModel instructionObjectSelected = null;
            if (_contextMenuLignPositionInVirtualizeGrid != -1)
            {
                // The row index from the context menu is matched against SerialNumber, so row n is
                // taken as the instruction whose serial number is n.
                instructionObjectSelected = _instructionsCollection.FirstOrDefault(instr => instr.SerialNumber == _contextMenuLignPositionInVirtualizeGrid);
            }
            else if (_instructionsCollection.Count(inst => inst.IsSelected) == 1)
            {
                instructionObjectSelected = _instructionsCollection.FirstOrDefault(instr => instr.IsSelected);
            }
            else
            {
                return;
            }

            // The command receives the instruction's source text without separators and runs only
            // if it accepts that text.
            if (instructionObjectSelected != null && ProgramWorkspacePresenter != null &&
                ProgramWorkspacePresenter.ShowCrossRefFromGridsCommand.CanExecute(
                    instructionObjectSelected.SourceWithoutSeparators))
            {
                ProgramWorkspacePresenter.ShowCrossRefFromGridsCommand.Execute(
                    instructionObjectSelected.SourceWithoutSeparators);
            }

        }

        /// <summary>
        /// Returns the caret index when the source is a TextBox and -1 for anything else.
        /// </summary>
        public int GetInstructionLineCarretPosition(object source)
        {
            var sourceBeingEdited = source as TextBox;

            if (sourceBeingEdited != null)
            {
                var textBox = sourceBeingEdited;
                return textBox.CaretIndex;
            }

            return -1;
        }

        public InstructionLineViewModel GetInstructionLineViewModel(object source)
        {
            InstructionLineViewModel instructionLineViewModel = null;
            // Matches the runtime type's simple name exactly, so a subclass with another name
            // falls to default and gives null; a matching element whose DataContext is not an
            // instruction line also gives null.
            switch (source.GetType().Name.ToString())
            {
                case "EditableILLine":
                    instructionLineViewModel = (source as EditableILLine).DataContext as InstructionLineViewModel;
                    break;

                case "EditableTextBlock":
                    instructionLineViewModel = (source as EditableTextBlock).DataContext as InstructionLineViewModel;
                    break;

                case "TextBox":
                    instructionLineViewModel = (source as TextBox).DataContext as InstructionLineViewModel;
                    break;

                case "TextBlock":
                    instructionLineViewModel = (source as TextBlock).DataContext as InstructionLineViewModel;
                    break;

                case "ILLineControl":
                    instructionLineViewModel = (source as ILLineControl).DataContext as InstructionLineViewModel;
                    break;

                case "Border":
                    instructionLineViewModel = (source as Border).DataContext as InstructionLineViewModel;
                    break;

                case "Run":
                    instructionLineViewModel = (source as Run).DataContext as InstructionLineViewModel;
                    break;
                default:
                    break;
            }

            return instructionLineViewModel;
        }

        /// <summary>
        /// Raises the routed event on the matching notification element, then returns focus to the
        /// rung; any other action only returns focus.
        /// </summary>
        public void StartIlAnimation(IlAction action)
        {
            if (action == IlAction.Copy)
            {
                CopyNotification.RaiseEvent(new RoutedEventArgs(StartCopyEvent));
            }
            else if (action == IlAction.Cut)
            {
                CutNotification.RaiseEvent(new RoutedEventArgs(StartCutEvent));
            }
            else if (action == IlAction.Paste)
            {
                PasteNotification.RaiseEvent(new RoutedEventArgs(StartPasteEvent));
            }

            GiveFocus();
        }

        public void Display(string message, string title, InformationLevel level)
        {
            DialogBoxHelper.Display(message, title, level);
            Focus();
        }

        /// <summary>
        /// Both message and title are resource keys looked up in LocalizationResources before the
        /// question is shown.
        /// </summary>
        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            var messageTitle = LocalizationResources.ResourceManager.GetString(title);
            var resolvedMessage = LocalizationResources.ResourceManager.GetString(message);

            return DialogBoxHelper.Ask(resolvedMessage, messageTitle, possibleResponses, this);
        }

        /// <summary>
        /// Report windows are parented to the application's main window rather than to this
        /// control.
        /// </summary>
        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
        }

        public bool ShowReportMessagesWithConfirmation(IEnumerable<ReportMessage> messages, string title)
        {
            return ReportMessageHelper.ShowReportMessagesWithConfirmation(messages, Application.Current.MainWindow, title, true);
        }

        /// <summary>
        /// Acts on the selected rung, which may differ from this one: tools are reset, then ladder
        /// items or instruction lines are unselected and empty cells or lines removed, depending on
        /// which view that rung shows, before its height is recomputed and focus goes to the POU
        /// view.
        /// </summary>
        private void ReleaseAllSelectedItems()
        {
            if (_pouController != null && _pouController.SelectedRung != null)
            {
                _pouController.ResetSelectedTool();

                if (_pouController.SelectedRung.IsLadderSelected)
                {
                    _pouController.SelectedRung.ResetTemporaryItems(false);
                    _pouController.UnselectAllLadderItems();
                    _pouController.SelectedRung.RemoveEmptyCells();
                }
                else
                {
                    _pouController.UnSelectAllInstructionsLines();
                    _pouController.SelectedRung.RemoveEmptyLines();
                }

                _pouController.SelectedRung.UpdateRungHeight(true, true, true);

                // The workspace controller is resolved through the service locator, so it has to
                // be registered before this runs.
                ServiceLocator.Current.GetInstance<IProgramWorkspaceController>().AttachedView.SetFocusToPouView();
            }
        }

        /// <summary>
        /// Returns the descriptor for coils, contacts and function blocks, the comparison
        /// expression for comparators, the operation expression for operators, and an empty string
        /// otherwise; the tests run in that order.
        /// </summary>
        private static string GetItemDescription(LadderElementViewModel replacingItem)
        {
            string descriptionText = string.Empty;
            if (replacingItem.IsCoil || replacingItem.IsContact || replacingItem.IsFunctionBlock)
            {
                descriptionText = replacingItem.Entity.Descriptor;
            }
            else if (replacingItem.IsComparator)
            {
                descriptionText = replacingItem.Entity.ComparisonExpression;
            }
            else if (replacingItem.IsOperator)
            {
                descriptionText = replacingItem.Entity.OperationExpression;
            }
            return descriptionText;
        }

        /// <summary>
        /// The flag is true only while the modal error box is on screen; Focus afterwards brings
        /// keyboard input back to the rung.
        /// </summary>
        private void Notify(string message)
        {
            MessageDialogBoxOpened = true;
            DialogBoxHelper.Display(message, LocalizationResources.dlgErrorTitle, InformationLevel.Error);
            Focus();
            MessageDialogBoxOpened = false;
        }

        /// <summary>
        /// Same flag handling as Notify, around a Yes/No question under the remark title.
        /// </summary>
        private bool Ask(string message)
        {
            MessageDialogBoxOpened = true;
            var response = DialogBoxHelper.Ask(message, LocalizationResources.dlgRemarkTitle, QuestionResponses.YesNo, this);
            Focus();
            MessageDialogBoxOpened = false;

            return response == QuestionResponses.Yes;
        }

        /// <summary>
        /// A null DataContext leaves the previous rung controller in place; a non-null one that is
        /// not a RungController sets the field to null.
        /// </summary>
        private void UpdateFromDataContext()
        {
            if (DataContext != null)
            {
                _rungController = DataContext as RungController;

                if (_rungController != null)
                {
                    _rungController.AttachedView = this;
                }
            }
        }

        /// <summary>
        /// Without a POU controller both flags are false; otherwise IsSelected marks the one
        /// selected rung and IsSubselected membership in the multi-rung selection, so both can be
        /// true at once.
        /// </summary>
        private void UpdateIsSelected()
        {
            if (_pouController == null)
            {
                IsSelected = false;
                IsSubselected = false;
                return;
            }

            IsSelected = _pouController.SelectedRung == _rungController;
            IsSubselected = _pouController.SelectedRungs.Contains(_rungController);
        }

        /// <summary>
        /// Walks up the visual tree: the ProgramEditor supplies the workspace presenter and the
        /// PouView the IlLadderController; a wrong DataContext type on either throws
        /// InvalidCastException, while a missing ancestor leaves its field unset.
        /// </summary>
        private void FindMainPresenter()
        {
            var programEditor = this.FindVisualAncestor<ProgramEditor>();

            if (programEditor != null)
            {
                _programEditor = programEditor;

                ProgramWorkspacePresenter = _programEditor.DataContext as ProgramWorkspacePresenter;
                if (ProgramWorkspacePresenter == null)
                {
                    throw new InvalidCastException("Datacontext of ProgramEditor should be of type ProgramWorkspacePresenter.");
                }
            }

            var pouView = this.FindVisualAncestor<PouView>();

            if (pouView != null)
            {
                _pouController = pouView.DataContext as IlLadderController;

                if (_pouController == null)
                {
                    throw new InvalidCastException("Datacontext of PouView should be of type PouController.");
                }

                // Removed again in OnUnloaded; since FindMainPresenter runs only while the
                // controller is null, each load adds one subscription.
                _pouController.PropertyChanged += OnIlLadderControllerPropertyChanged;
            }
        }

        /// <summary>
        /// Refreshes only the first SymbolListView found below this control, if there is one.
        /// </summary>
        public void UpdateSymbolsList()
        {
            var child = this.FindVisualChild(typeof(SymbolListView));
            var symbolListView = child as SymbolListView;
            if (symbolListView != null)
            {
                symbolListView.UpdateSymbolsList();
            }
        }

        #region Ladder conversion

        /// <summary>
        /// Focus returns to the rung after the dialog.
        /// </summary>
        public bool ConfirmIncreaseColumnCountForConversion(int minColumn)
        {
            var confirm = ProgramViewDialogHelper.ConfirmIncreaseColumnCountForConversion(minColumn);
            Focus();
            return confirm;
        }

        /// <summary>
        /// Same output as the List overload; a List argument binds to that overload and other IList
        /// implementations to this one.
        /// </summary>
        public void DisplayOnlineModificationErrors(IList<string> messages, bool needUndo = false)
        {
            var message = new StringBuilder();

            if (messages == null || messages.Count == 0)
            {
                message.AppendLine(LocalizationResources.OnlineModifErrorDefaultMessage);
            }
            else
            {
                foreach (var msg in messages)
                {
                    message.AppendLine(msg);
                }
            }

            if (needUndo)
            {
                message.AppendLine(LocalizationResources.UndoOnlineModif);
            }

            Display(message.ToString(), LocalizationResources.OnlineModifErrorTitle, InformationLevel.Error);
        }

        /// <summary>
        /// Shows the compilation-failure warning when forced, or when the current project is not
        /// the default project or has unsaved changes; it is queued on the dispatcher, so this
        /// returns before the box appears, and nothing happens without an Application instance.
        /// </summary>
        public void DisplayCompilationFailureMessage(bool forceDisplayMessage = false)
        {
            if (Application.Current != null)
            {
                if ((forceDisplayMessage) || (!_pouController.CurrentProject.IsDefaultProject || _pouController.CurrentProject.IsDirty))
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                                                                ShowError(LocalizationResources.lblCompilationErrors,
                                                                          LocalizationResources.dlgCompilationErrorsMsg)));
                }
            }
        }

        public void ShowError(string message, string title)
        {
            DialogBoxHelper.Display(message, title, InformationLevel.Warning);
        }

        #endregion  // Ladder conversion

        #region Online modification

        /// <summary>
        /// Asks about the rung this control shows; focus returns afterwards.
        /// </summary>
        public bool ConfirmSendOnlineChanges()
        {
            var confirm = ProgramViewDialogHelper.ConfirmSendOnlineChanges(_rungController);
            Focus();
            return confirm;
        }

        #endregion  // Online modification

        /// <summary>
        /// A new collection is built and swapped in, so bindings see a new instance. A missing
        /// instruction collection leaves the current sizes untouched.
        /// </summary>
        private void SynchronizeItemSizes()
        {
            var itemSizes = new ObservableCollection<double>();
            if (_instructionsCollection != null)
            {
                for (var i = 0; i < _instructionsCollection.Count; i++)
                {
                    // Every line gets the same fixed height; e.g. four instructions give four
                    // equal entries.
                    itemSizes.Add(ILEditorSettings.InstructionLineHeight);
                }

                InstructionLinesItemSizes = itemSizes;
            }
        } 

        /// <summary>
        /// Keeps the existing instance when there is one, so bindings to it see the clear, and
        /// creates one only when none exists.
        /// </summary>
        private void ResetItemSizes()
        {
            if (InstructionLinesItemSizes == null)
            {
                InstructionLinesItemSizes = new ObservableCollection<double>();
            }
            else
            {
                InstructionLinesItemSizes.Clear();
            }
        }
    }
}
