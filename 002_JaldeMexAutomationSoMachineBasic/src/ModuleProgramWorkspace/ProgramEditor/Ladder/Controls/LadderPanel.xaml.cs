/*
 * Hosts one rung of a ladder program as a WPF panel and turns mouse and custom drag events into
 * edits on that rung. Mouse and drag callbacks are routed into shared enter, move, leave and drop
 * handlers that tell the two kinds of event apart by casting the EventArgs. The selected tool
 * chooses the behaviour. The Empty tool selects and moves elements as floating view models. The
 * Contact and DeleteLine tools draw or erase connection lines cell by cell. FreeDrawingMode and
 * DeleteConnection preview and remove single connections, and other tools place a new floating
 * element. The rung comes from the DataContext as a RungController, and the ladder controller is
 * resolved from the workspace's selected POU. Loaded attaches every handler and Unloaded detaches
 * the same set.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    using System;
    using Common.CommonCore.Collections;
    using Common.CommonCore.Log;
    using Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using Business.Controllers;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
    using Business.Controllers.ModuleProgramWorkspace;
    using Business.Controllers.ModuleProgramWorkspace.Ladder;
    using Business.Services.DragAndDrop;
    using Entities;
    using Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
    using Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
    using Business.Controllers.SystemSettings.Ladder;
    using Entities.Program.Pou.IlLadder;
    using Entities.Program.Pou.IlLadder.LadderProgram;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Virtualization;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
    using Microsoft.Practices.ServiceLocation;
    using Entities.Program;

    /// <summary>
    /// Interaction logic for LadderPanel.xaml
    /// </summary>
    public partial class LadderPanel : DropableFunctionBlockFromWorkspaceView
    {
        /// <summary>
        /// The logger
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// The pen cursor
        /// </summary>
        private static Cursor _penCursor;

        /// <summary>
        /// The pen mitsubishi cursor
        /// </summary>
        private static Cursor _penMitsubishiCursor;

        /// <summary>
        /// The pen Omron cursor
        /// </summary>
        private static Cursor _penOmronCursor;

        /// <summary>
        /// The eraser cursor
        /// </summary>
        private static Cursor _eraserCursor;
        /// <summary>
        /// The eraser mitsubishi cursor
        /// </summary>
        private static Cursor _eraserMitsubishiCursor;

        /// <summary>
        /// The eraser omron cursor
        /// </summary>
        private static Cursor _eraserOmronCursor;

        /// <summary>
        /// All visual elements of drawing
        /// </summary>
        private readonly List<DrawingElement> _drawingLine;

        /// <summary>
        /// Reference to the drag and drop service.
        /// </summary>
        private readonly IDragAndDropService _dragAndDropService;

        /// <summary>
        /// Temporary edits made while hovering, dragging and drawing are bracketed by
        /// StackDeactivation/UnStackDeactivation calls on this service, and EndDrawing also calls
        /// StackActivation when a drawing is committed.
        /// </summary>
        private readonly IProjectDirtyService _dirtyService;

        /// <summary>
        /// Reference to the rising falling handler service.
        /// </summary>
        private readonly IRisingFallingHandler _risingFallingHandler;

        //Services
        private readonly ISoMachineBasicContext _soMachineBasicContext;

        /// <summary>
        /// The rung manager.
        /// </summary>
        private RungController _rungManager;

        /// <summary>
        /// The ladder manager.
        /// </summary>
        private IlLadderController _ilLadderController;

        /// <summary>The virtualizing panel instance, to manage scroll and selected item bringing.</summary>
        private VirtualizingGrid _virtualizingGrid;

        /// <summary>List of elements floating during their moving by mouse operations.</summary>
        private IList<LadderElementViewModel> _floatingElements;
        /// <summary>Clones of the ladder entities taken when floating elements are created.</summary>
        private IList<LadderEntity> _cloneLadderEntities;

        /// <summary>
        /// An element floating during its moving by mouse operations
        /// </summary>
        private LadderElementViewModel _floatingElement;

        /// <summary>
        /// An element modified in delete mode
        /// </summary>
        private LadderElementViewModel _modifiedItem;

        /// <summary>
        /// The clicked element.
        /// </summary>
        private LadderElementViewModel _clickedElement;

        /// <summary>
        /// The Last Dropped Element
        /// </summary>
        private LadderElementViewModel _lastDroppedElement;

        /// <summary>
        /// Path (if element is on a branch) or default position of the moved element
        /// </summary>
        private Connections _movedConnection;

        /// <summary>
        /// The position clicked on left mouse button down relative to this LadderPanel
        /// to detect drag move (and prevent small involuntary drag moves).
        /// </summary>
        /// <remarks>Undefined value : (NaN, NaN)</remarks>
        private Point _clickedPosition;

        /// <summary>
        /// The position clicked on left mouse button down relative to MainWindow,
        /// to detect drag move (and prevent small involuntary drag moves).
        /// </summary>
        /// <remarks>Undefined value : (NaN, NaN)</remarks>
        private Point _absoluteClickedPosition;

        /// <summary>
        /// The previous mouse position.
        /// </summary>
        private Point _previousMousePosition;

        /// <summary>
        /// The relative position.
        /// </summary>
        private Point _relativePosition;

        /// <summary>
        /// The horizontal offset of the clicked item.
        /// </summary>
        private int _horizontalOffsetClick;

        /// <summary>
        /// The vertical offset of the clicked item.
        /// </summary>
        private int _verticalOffsetClick;

        /// <summary>
        /// Flag which defines if mouse move should trigger a drag (when button is pushed)
        /// </summary>
        private bool _canDragSelectedItem;

        /// <summary>
        /// Flag to know if a drag is ongoing.
        /// </summary>
        private bool _isDragging;

        /// <summary>
        /// Flag to know if the user is currently drawing.
        /// </summary>
        private bool _isDrawingLine;

        /// <summary>
        /// The position of the drawing element corresponding to last mouse down event
        /// </summary>
        private LadderCell _firstDrawingCell;

        /// <summary>
        /// Disable simple click 
        /// </summary>
        private bool _disableSimpleClick;

        /// <summary>
        /// Enable the possibility to know if the drawing is being created using keyboard
        /// </summary>
        private bool _isKeyboardDrawing;

        /// <summary>
        /// Tells if the creation of the drawing element lies in a first drawing step. Flag to remove this element on an aborting scenario
        /// </summary>
        private bool _creatingFirstDrawingElement;

        /// <summary>
        /// Wait for SelectedItemChanging/SelectedItemChanged events when switch rung begin to arrive then disable related mouse events
        /// </summary>
        private bool _isChangingRung;

        /// <summary>
        /// Represent the last column of the ladder which must be readOnly
        /// </summary>
        private readonly LadderReadOnlyColumnAdorner _ladderReadOnlyColumnAdorner;

        /// <summary>
        /// Gets the rows count.
        /// </summary>
        public int RowsCount
        {
            // Read-only; depends on the current Height, which UpdateLadderPanelHeight and
            // OnLadderPanelHeightChanged keep in step with the rung's LadderPanelHeight.
            get
            {
                // Floors Height / CellHeight, so a partial row is not counted: a 110-unit-tall
                // panel with 20-unit cells gives 5 rows, not 6. DragFloatingElement uses this
                // value as the lower row bound for moves.
                return (int)Math.Floor(Height / LadderSettings.CellHeight);
            }
        }

        /// <summary>
        /// Gets the value indicating whether the user is currently drawing or not.
        /// </summary>
        public bool IsDrawing
        {
            get
            {
                // Set by BeginDrawLine when a drawing tool starts a line and cleared only by
                // EndDrawing (directly or through CancelDrawing).
                return _isDrawingLine;
            }
        }



        #region Constructor
        /// <summary>
        /// Initializes a new instance of the LadderPanel class.
        /// </summary>
        public LadderPanel()
        {
            // Logger obtained per type before InitializeComponent, so it is available while the
            // XAML content is built.
            _logger = LoggerManager.Get<LadderPanel>();
            InitializeComponent();

            // All four services are resolved once per panel from the service locator and kept for
            // the panel's lifetime, across load/unload cycles.
            _dragAndDropService = ServiceLocator.Current.GetInstance<IDragAndDropService>();
            _dirtyService = ServiceLocator.Current.GetInstance<IProjectDirtyService>();
            _risingFallingHandler = ServiceLocator.Current.GetInstance<IRisingFallingHandler>();
            _soMachineBasicContext = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();

            // Holds the DrawingElement records of the line currently being drawn; it is cleared at
            // each BeginDrawLine and at the end of EndDrawing.
            _drawingLine = new List<DrawingElement>();
            // A single adorner instance is reused; SetLastColumnAdorner and ResetLastColumnAdorner
            // add and remove this same object from the adorner layer.
            _ladderReadOnlyColumnAdorner = new LadderReadOnlyColumnAdorner(this);

            // The cursor fields are static, so only the first panel constructed loads them; later
            // panels find them already set.
            LoadCursors();

            // Define focusing items
            Focusable = true;

            // Only lifecycle events are attached here; input and rung handlers are attached in
            // Loaded and removed in Unloaded, so an unloaded panel does not react to input or rung
            // changes.
            DataContextChanged += OnDataContextChanged;
            Unloaded += OnLadderPanelUnloaded;
            Loaded += OnLadderPanelLoaded;
        }

        #endregion Constructor

        #region Loading and Unloading

        /// <summary>
        /// Mirror of OnLadderPanelLoaded: removes each handler that Loaded attached.
        /// LadderSettings.GridLinesStyleChanged is a static event and the main window outlives the
        /// panel, so these subscriptions would otherwise keep reaching this panel after it leaves
        /// the tree.
        /// </summary>
        private void OnLadderPanelUnloaded(object sender, RoutedEventArgs e)
        {
            // Ladder inputs
            MouseEnter -= OnMouseEnter;
            MouseMove -= OnMouseMove;
            MouseLeave -= OnMouseLeave;
            MouseLeftButtonDown -= MouseLeftButtonDownAction;
            MouseLeftButtonUp -= MouseLeftButtonUpAction;
            PreviewMouseRightButtonDown -= OnPreviewMouseRightButtonDown;
            OnCustomDragEnter -= OnCustomDragEnterEventHandler;
            OnCustomDragOver -= OnCustomDragOverEventHandler;
            OnCustomDragLeave -= OnCustomDragLeaveEventHandler;
            OnCustomDrop -= OnCustomDropEventHandler;

            // The grid ancestor is looked up again on the next Loaded, because the panel may be
            // re-hosted under a different ancestor.
            _virtualizingGrid = null;

            // Static event: without this removal the settings class would keep a reference to this
            // panel.
            LadderSettings.GridLinesStyleChanged -= OnGridLinesStyleChanged;
            Application.Current.MainWindow.PreviewMouseUp -= OnMainWindowPreviewMouseUp;

            // Stops the tool reset that ApplicationContextOnPropertyChanged performs when the
            // application starts running.
            _soMachineBasicContext.ApplicationContext.PropertyChanged -= ApplicationContextOnPropertyChanged;

            // Releases the workspace and nested POU PropertyChanged handlers before the ladder
            // controller events are dropped below.
            ReleaseSelectedPouControllerChanging();

            // Removes the read-only column adorner so it is not left on the adorner layer of a
            // detached panel.
            ResetLastColumnAdorner();

            // Rung events are detached before the ladder controller events; both unsubscribe
            // methods tolerate a null target.
            UnsubscribeRungManagerEvents();
            UnsubscribeLadderControllerEvents();
        }

        /// <summary>
        /// Runs on every load, so the subscriptions, the controller lookup and the sizing are all
        /// redone each time the panel is re-shown.
        /// </summary>
        private void OnLadderPanelLoaded(object sender, RoutedEventArgs e)
        {
            // A DataContext that is not a RungController leaves _rungManager null; the subscribe
            // and sizing helpers check for null, but many input handlers assume a rung is present.
            _rungManager = DataContext as RungController;
            // Ladder inputs
            MouseEnter += OnMouseEnter;
            MouseMove += OnMouseMove;
            MouseLeave += OnMouseLeave;
            MouseLeftButtonDown += MouseLeftButtonDownAction;
            MouseLeftButtonUp += MouseLeftButtonUpAction;
            PreviewMouseRightButtonDown += OnPreviewMouseRightButtonDown;
            OnCustomDragEnter += OnCustomDragEnterEventHandler;
            OnCustomDragOver += OnCustomDragOverEventHandler;
            OnCustomDragLeave += OnCustomDragLeaveEventHandler;
            OnCustomDrop += OnCustomDropEventHandler;

            // May be null when the panel is not hosted under a VirtualizingGrid;
            // MouseLeftButtonDownAction checks for this before use.
            _virtualizingGrid = TreeHelper.FindVisualAncestor<VirtualizingGrid>(this);

            // Lets the panel drop contact and pulse tools when the application switches to a
            // running state.
            _soMachineBasicContext.ApplicationContext.PropertyChanged += ApplicationContextOnPropertyChanged;

            LadderSettings.GridLinesStyleChanged += OnGridLinesStyleChanged;
            Application.Current.MainWindow.PreviewMouseUp += OnMainWindowPreviewMouseUp;

            // Must come before the ladder controller lookup so a later change of the selected POU
            // re-resolves _ilLadderController through OnProgramWorkspaceControllerPropertyChanged.
            CatchSelectedPouControllerChanging();

            // set a reference to current pou
            if (_programWorkspaceController.SelectedPouController is GrafcetController)
            {
                // A Grafcet POU wraps its own selected POU; the ladder controller is taken from
                // that inner selection, and the result is null when the inner POU is not an
                // IL/ladder controller.
                _ilLadderController = ((GrafcetController)_programWorkspaceController.SelectedPouController).SelectedPouController as IlLadderController;
            }
            else
            {
                // A direct IL/ladder POU is used as is; any other POU type yields null.
                _ilLadderController = _programWorkspaceController.SelectedPouController as IlLadderController;
            }

            // SubscribeLadderControllerEvents ignores a null controller, so this call is valid
            // even when no ladder POU is selected.
            SubscribeLadderControllerEvents();
            // The editor context tool is aligned with the controller's tool so that
            // IsSelectionEnabled, IsDeleteMode and IsDragDropEnabled read the right mode from the
            // first event.
            if (_ilLadderController != null)
            {
                // Initialize the program element selection according to the current ladder tool.
                ProgramEditorContext.SelectedTool = _ilLadderController.SelectedTool;
            }
            // Order matters: the rung must be subscribed and the adorner placed before sizing, and
            // the width must be known before the grid brush is built from the column count.
            SubscribeRungManagerEvents();
            SetLastColumnAdorner();
            // True lets the panel shrink to the rung's current height rather than only grow.
            UpdateLadderPanelHeight(true);
            UpdateLadderPanelWidth();
            DrawGridLines();
        }

        /// <summary>
        /// Swaps this panel onto a new rung when the DataContext changes after loading; before
        /// loading, OnLadderPanelLoaded reads the DataContext itself, so nothing is done here.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs ev)
        {
            // Each step below repeats the rung-related part of Loaded, in the same order, for the
            // new rung.
            if (IsLoaded)
            {
                ResetLastColumnAdorner();
                UnsubscribeRungManagerEvents();
                // The old rung is unsubscribed first, so it can no longer resize or notify this
                // panel once replaced; a non-RungController value leaves _rungManager null.
                _rungManager = ev.NewValue as RungController;
                SubscribeRungManagerEvents();
                SetLastColumnAdorner();
                UpdateLadderPanelHeight(true);
                UpdateLadderPanelWidth();
                DrawGridLines();
            }
        }
        #endregion Loading and Unloading

        #region Public methods

        /// <summary>
        /// Brings the specified cell into view.
        /// </summary>
        /// <param name="itemToShow">The item to show.</param>
        public void BringIntoView(LadderElementViewModel itemToShow)
        {
            // Linear scan of the child visuals, matching by reference on DataContext; only the
            // first match is scrolled into view, and nothing happens when no child shows the given
            // view model (including a null argument, unless a child has a null DataContext).
            foreach (FrameworkElement item in Children)
            {
                // Reference equality: a view model that is equal but not the same instance is not
                // found.
                if (item.DataContext == itemToShow)
                {
                    item.BringIntoView();
                    break;
                }
            }
        }

        /// <summary>
        /// Cancel the dragging in progress.
        /// </summary>
        public void CancelDragging()
        {
            // Clears drag state, click offsets and floating flags and restores the cursor; drawing
            // state is left untouched, which CancelDrawing handles.
            ResetFields();
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Loads the cursors.
        /// </summary>
        private void LoadCursors()
        {
            // Each cursor is loaded only while its static field is still null, so the resources
            // are read once per process; a missing resource stream leaves the field null, and
            // UpdateCursor then falls back to the default pen or eraser cursor, or leaves the
            // cursor unchanged.
            if (_penCursor == null)
            {
                // Pack-relative URI into the display module assembly;
                // Application.GetResourceStream returns null when the resource is not found, which
                // the next check handles.
                System.Windows.Resources.StreamResourceInfo streamInfo = Application.GetResourceStream(new Uri("/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Cursors/pen.cur", UriKind.Relative));
                // The Cursor keeps reading from this stream, so it is handed to the Cursor
                // constructor and not disposed here.
                if (streamInfo != null)
                {
                    _penCursor = new Cursor(streamInfo.Stream);
                }
            }

            // Alternative pen cursor, used by UpdateCursor only when the ladder controller's
            // shortcut set is the first alternative set.
            if (_penMitsubishiCursor == null)
            {
                System.Windows.Resources.StreamResourceInfo streamInfo = Application.GetResourceStream(new Uri("/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Cursors/TransparentFreeDrawing.cur", UriKind.Relative));
                if (streamInfo != null)
                {
                    _penMitsubishiCursor = new Cursor(streamInfo.Stream);
                }
            }

            // Alternative pen cursor for the second alternative shortcut set.
            if (_penOmronCursor == null)
            {
                System.Windows.Resources.StreamResourceInfo streamInfo = Application.GetResourceStream(new Uri("/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Cursors/TransparentConnection.cur", UriKind.Relative));
                if (streamInfo != null)
                {
                    _penOmronCursor = new Cursor(streamInfo.Stream);
                }
            }

            // Default eraser cursor for the DeleteLine tool; the two eraser variants below follow
            // the same shortcut-set selection as the pen cursors.
            if (_eraserCursor == null)
            {
                System.Windows.Resources.StreamResourceInfo streamInfo = Application.GetResourceStream(new Uri("/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Cursors/eraser.cur", UriKind.Relative));
                if (streamInfo != null)
                {
                    _eraserCursor = new Cursor(streamInfo.Stream);
                }
            }

            if (_eraserMitsubishiCursor == null)
            {
                System.Windows.Resources.StreamResourceInfo streamInfo = Application.GetResourceStream(new Uri("/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Cursors/TransparentFreeDrawing.cur", UriKind.Relative));
                if (streamInfo != null)
                {
                    _eraserMitsubishiCursor = new Cursor(streamInfo.Stream);
                }
            }

            if (_eraserOmronCursor == null)
            {
                System.Windows.Resources.StreamResourceInfo streamInfo = Application.GetResourceStream(new Uri("/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Cursors/TransparentDeleteLine.cur", UriKind.Relative));
                if (streamInfo != null)
                {
                    _eraserOmronCursor = new Cursor(streamInfo.Stream);
                }
            }

        }
        #endregion

        #region Private methods

        // Ladder inputs

        private void OnCustomDragEnterEventHandler(object sender, DragEventArgs e)
        {
            // Custom drag-enter shares EnterLadderPanel with mouse-enter; the handler branches on
            // whether it received DragEventArgs or MouseEventArgs.
            EnterLadderPanel(e);
        }

        private void OnCustomDragOverEventHandler(object sender, DragEventArgs e)
        {
            // Drag-over is handled exactly like a mouse move; MoveLadderPanel only acts on drag
            // events while a function block is being dragged.
            MoveLadderPanel(e);
        }

        private void OnCustomDropEventHandler(object sender, DragEventArgs e)
        {
            // Dropping shares DropLadderPanel with mouse left-button up, so a drop ends selection,
            // drawing and the pending drag in the same order.
            DropLadderPanel(e);
        }

        private void OnCustomDragLeaveEventHandler(object sender, DragEventArgs e)
        {
            // Leaving by drag or by mouse both remove floating elements through LeaveLadderPanel.
            LeaveLadderPanel(e);
        }

        /// <summary>
        /// Manage Mouse enter events.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event parameters.</param>
        private void OnMouseEnter(object sender, MouseEventArgs e)
        {
            // Mouse entry can start a floating move into this rung from another selected rung; see
            // EnterLadderPanel.
            EnterLadderPanel(e);
        }

        /// <summary>
        /// Manage MouseMove events.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event parameters.</param>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Every mouse move over the panel goes through MoveLadderPanel, which filters repeated
            // positions before dragging.
            MoveLadderPanel(e);
        }

        /// <summary>
        /// Manage Mouse leave events.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event parameters.</param>
        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the panel with the mouse removes floating elements only outside selection
            // mode, as RemoveFloatingElement decides.
            LeaveLadderPanel(e);
        }

        /// <summary>
        /// Actions to execute when a PreviewMouseButtonDown event occurs.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event parameters.</param>
        private void OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Right clicks inside an in-place TextBox editor are left alone, so the editor keeps
            // its own context menu and selection.
            if (TreeHelper.FindVisualAncestor<TextBox>(e.OriginalSource as Visual) != null)
            {
                // if we are editing an item then we should do nothing
                return;
            }
            // Unselect tool
            if (_ilLadderController != null)
            {
                // Resets the tool to Empty, i.e. selection mode, so the replayed left click below
                // selects rather than placing or drawing.
                _ilLadderController.SelectedTool = new LadderProgramElement(Entities.Program.ProgramElementTypes.Empty);
            }
            // Select the item under mouse cursor.
            if (_rungManager.SelectedElements.Count() <= 1)
            {
                // Replays a full left click so the element under the cursor is selected before the
                // right-click action. This is skipped when several elements are selected, so a
                // right click on a multi-selection keeps it intact.
                MouseLeftButtonDownAction(sender, e);
                MouseLeftButtonUpAction(sender, e);
            }
        }

        /// <summary>
        /// Actions to execute when a PreviewMouseButtonDown event occurs.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event parameters.</param>
        private void MouseLeftButtonDownAction(object sender, MouseButtonEventArgs e)
        {
            // Be aware that we are changing rung, do nothing.
            if (_ilLadderController.SelectedRung != _rungManager)
            {
                // The first click on a rung that is not selected only selects that rung; the flag
                // makes MouseLeftButtonUpAction swallow the matching button-up so the switch is
                // not also treated as a drop.
                _isChangingRung = true;

                if (_rungManager != null && _rungManager.AttachedView != null)
                {
                    // Focus is moved to the rung's attached view before the selection change.
                    _rungManager.AttachedView.GiveFocus();
                }

                // This rung panel was mouse down => select its rung
                if (_virtualizingGrid != null)
                {
                    // Selection tracking on the grid is suspended while the rung selection changes
                    // and resumed right after, so the grid does not react to the change made here.
                    _virtualizingGrid.TrackSelectedChange(false);
                }
                // Selecting this rung may raise PropertyChanged "SelectedRung" on the controller,
                // which resizes the panel through OnLadderControllerPropertyChanged.
                _ilLadderController.SelectedRung = _rungManager;
                if (_virtualizingGrid != null)
                {
                    // Tracking is restored even when nothing changed; both calls are skipped when
                    // the panel has no grid ancestor.
                    _virtualizingGrid.TrackSelectedChange(true);
                }
            }                      
            else
            {                
                // Keyboard focus goes to this panel so later keyboard drawing and shortcuts target
                // it. BeginDrawLine runs before BeginSelectionOrDeletion, so a drawing tool has
                // already recorded its anchor cell when the selection logic runs.
                Focus();
                // Delete a connection if in Erase mode or Free drawing mode
                BeginDrawLine(e);
                // The user is clicking on a cell containing a program element or on an empty cell
                BeginSelectionOrDeletion(e);
            }

            // Prevent the underlying controls from being selected
            e.Handled = true;
        }
        
        /// <summary>
        /// Actions to execute when a PreviewMouseButtonUp event occurs.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event parameters.</param>
        private void MouseLeftButtonUpAction(object sender, MouseButtonEventArgs e)
        {
            // Be aware that we are changing rung, mouse event not wanted.
            if (_isChangingRung)
            {
                // Consumes the button-up that completes a rung switch and clears the flag, so the
                // next click on this rung behaves normally.
                _isChangingRung = false;
                return;
            }
            
            // A normal release finishes selection or deletion, drawing, and the pending drop in
            // one sequence.
            DropLadderPanel(e);
        }

        private void ApplicationContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Handler for the application context; only the IsRunning property switching to true
            // is acted on.
            var applicationContext = sender as IApplicationContext;
            // Other property changes, and IsRunning becoming false, leave the tool unchanged.
            if (applicationContext != null && e.PropertyName == "IsRunning" && applicationContext.IsRunning)
            {
                // Only the normally-open, normally-closed and two pulse contact tools are cleared;
                // every other tool stays selected when running starts.
                if (_ilLadderController.SelectedTool.ElementType == ProgramElementTypes.NormallyOpenBit ||
                    _ilLadderController.SelectedTool.ElementType == ProgramElementTypes.NormallyClosedBit ||
                    _ilLadderController.SelectedTool.ElementType == ProgramElementTypes.PulseActive ||
                    _ilLadderController.SelectedTool.ElementType == ProgramElementTypes.PulseInactive)
                {
                    // Unselect tool
                    _ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.Empty);
                }
            }
        }

        /// <summary>
        /// Safe to call with no controller; used before _ilLadderController is replaced and on
        /// unload.
        /// </summary>
        private void UnsubscribeLadderControllerEvents()
        {
            if (_ilLadderController != null)
            {
                _ilLadderController.SelectedToolChanged -= OnSelectedToolChanged;

                _ilLadderController.PropertyChanged -= OnLadderControllerPropertyChanged;
            }
        }

        /// <summary>
        /// Paired with UnsubscribeLadderControllerEvents; callers always unsubscribe the old
        /// controller before assigning a new one, so handlers are not attached twice.
        /// </summary>
        private void SubscribeLadderControllerEvents()
        {
            if (_ilLadderController != null)
            {
                _ilLadderController.SelectedToolChanged += OnSelectedToolChanged;

                _ilLadderController.PropertyChanged += OnLadderControllerPropertyChanged;
            }
        }

        /// <summary>
        /// Re-resolves the ladder controller when the selected POU changes, either on the workspace
        /// itself or inside a selected Grafcet POU, because CatchSelectedPouControllerChanging
        /// attaches this same handler to both.
        /// </summary>
        private void OnProgramWorkspaceControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes are ignored; only a change of the selected POU affects which
            // ladder controller this panel drives.
            if (e.PropertyName == "SelectedPouController")
            {
                // The old controller is unsubscribed before the field is overwritten; afterwards
                // it would no longer be reachable.
                UnsubscribeLadderControllerEvents();
                if (_programWorkspaceController.SelectedPouController is GrafcetController)
                {
                    // Same unwrapping rule as in OnLadderPanelLoaded: inside a Grafcet POU, the
                    // ladder controller is the nested selection.
                    _ilLadderController = ((GrafcetController)_programWorkspaceController.SelectedPouController).SelectedPouController as IlLadderController;
                }
                else
                {
                    _ilLadderController = _programWorkspaceController.SelectedPouController as IlLadderController;
                }
                SubscribeLadderControllerEvents();
            }
        }

        /// <summary>
        /// Removes exactly the nine handlers SubscribeRungManagerEvents adds; called before
        /// _rungManager is replaced or the panel unloads.
        /// </summary>
        private void UnsubscribeRungManagerEvents()
        {
            if (_rungManager != null)
            {
                _rungManager.LadderElements.CollectionChanged -= OnLadderElementsCollectionChanged;
                _rungManager.ElementRemoved -= OnElementRemoved;
                _rungManager.ElementAdded -= OnElementAdded;
                _rungManager.ElementMoved -= OnElementMoved;
                _rungManager.RowAdded -= OnRowAdded;
                _rungManager.PropertyChanged -= OnRungPropertyChanged;
                _rungManager.NewColumnAdded -= OnNewColumnAdded;
                _rungManager.ColumnRemoved -= OnColumnRemoved;
                _rungManager.LadderPanelHeightChanged -= OnLadderPanelHeightChanged;
            }
        }

        /// <summary>
        /// Hooks the rung's collection, element, row, column and height events so the panel's size,
        /// adorner and floating references follow the rung model.
        /// </summary>
        private void SubscribeRungManagerEvents()
        {
            if (_rungManager != null)
            {
                _rungManager.LadderElements.CollectionChanged += OnLadderElementsCollectionChanged;
                _rungManager.ElementRemoved += OnElementRemoved;
                _rungManager.ElementAdded += OnElementAdded;
                _rungManager.ElementMoved += OnElementMoved;
                _rungManager.RowAdded += OnRowAdded;
                _rungManager.PropertyChanged += OnRungPropertyChanged;
                _rungManager.NewColumnAdded += OnNewColumnAdded;
                _rungManager.ColumnRemoved += OnColumnRemoved;
                _rungManager.LadderPanelHeightChanged += OnLadderPanelHeightChanged;
            }
        }

        /// <summary>
        /// Every panel receives releases anywhere in the main window; a release over this panel
        /// arrives through MouseLeftButtonUpAction instead, so here only releases over another
        /// panel or outside any panel are handled.
        /// </summary>
        private void OnMainWindowPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Walks up from the release target to the enclosing LadderPanel; a release over no
            // panel yields null, which also differs from this.
            var visual = TreeHelper.FindVisualAncestor<LadderPanel>(e.OriginalSource as Visual);
            if (visual != this)
            {
                // Completes any drawing and, in selection mode, drops pending elements when the
                // button is released outside this panel.
                DropItemsWhenOutOfBox();
            }
        }

        /// <summary>
        /// Attaches the POU-change handler to the workspace and, when a Grafcet POU is selected, to
        /// that POU too, so a change of its inner selection also re-resolves the ladder controller.
        /// </summary>
        private void CatchSelectedPouControllerChanging()
        {
            // Must be paired with ReleaseSelectedPouControllerChanging on unload.
            _programWorkspaceController.PropertyChanged += OnProgramWorkspaceControllerPropertyChanged;
            if (_programWorkspaceController.SelectedPouController is GrafcetController)
            {
                // Only the Grafcet POU selected at load time is watched; the handler itself does
                // not re-hook a newly selected Grafcet POU.
                _programWorkspaceController.SelectedPouController.PropertyChanged +=
                    OnProgramWorkspaceControllerPropertyChanged;
            }
        }

        /// <summary>
        /// Removes the workspace handler and the handler on the Grafcet POU that is selected at
        /// unload time.
        /// </summary>
        private void ReleaseSelectedPouControllerChanging()
        {
            _programWorkspaceController.PropertyChanged -= OnProgramWorkspaceControllerPropertyChanged;
            if (_programWorkspaceController.SelectedPouController is GrafcetController)
            {
                _programWorkspaceController.SelectedPouController.PropertyChanged -=
                    OnProgramWorkspaceControllerPropertyChanged;
            }
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Manage LadderSettings.GridLinesStyle events 
        /// </summary>
        /// <param name="sender">Ladder Settings object.</param>
        /// <param name="e">Data.</param>
        private void OnGridLinesStyleChanged(object sender, EventArgs e)
        {
            // Rebuilds the background brush with the new style; nothing else in the panel depends
            // on the style.
            DrawGridLines();
        }

        /// <summary>
        /// Clears the leftovers of the previous tool. Switching to selection or a drawing tool
        /// discards unvalidated floating elements and the temporary branch. Switching to a
        /// placement tool prunes empty cells. The cursor is recomputed in both cases.
        /// </summary>
        private void OnSelectedToolChanged(object sender, EventArgs e)
        {
            // Reads the tool from ProgramEditorContext, not from the controller, so it reflects
            // the value the panel set during load and tool changes.
            if ((ProgramEditorContext.SelectedTool.ElementType == ProgramElementTypes.Empty) ||
                 (DrawingHelper.IsDrawingTool(ProgramEditorContext.SelectedTool.ElementType)))
            {
                if (_rungManager != null)
                {
                    // Removals below are temporary-state cleanup, so they run between
                    // StackDeactivation and UnStackDeactivation.
                    _dirtyService.StackDeactivation();
                    // ToList takes a snapshot because RemoveElement changes LadderElements during
                    // the loop; validated floating elements are kept.
                    foreach (LadderElementViewModel item in _rungManager.LadderElements.Where(i => i.IsFloating && i.IsValidated == false).ToList())
                    {
                        _rungManager.RemoveElement(item);
                    }
                    // The reference is dropped even if _floatingElement was validated and
                    // therefore not removed above.
                    _floatingElement = null;
                    // Discards any branch drawn as a preview while a placement tool hovered over
                    // the rung.
                    _rungManager.RemoveBranch();
                    _dirtyService.UnStackDeactivation();
                }
            }
            else
            {
                if (_rungManager != null)
                {
                    // Null is passed, so no clicked element is singled out when pruning.
                    _rungManager.RemoveEmptyCells(null);
                }
            }
            // Clearing the override first lets UpdateCursor apply the new tool's cursor, or leave
            // the default cursor when the tool has none or the pointer is off the grid.
            Mouse.OverrideCursor = null;
            UpdateCursor();
        }

        private void OnLadderControllerPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Selected and unselected rungs can have different heights because
            // UpdateLadderPanelHeight passes IsRungSelected to the rung; shrinking is allowed
            // here.
            if (args.PropertyName == "SelectedRung")
            {
                UpdateLadderPanelHeight(true);
            }
        }
        /// <summary>
        /// Column count changes alter Width and the grid brush's viewport, so both are rebuilt; row
        /// changes do not need this.
        /// </summary>
        private void OnNewColumnAdded(object sender, EventArgs ev)
        {
            UpdateLadderPanelWidth();
            DrawGridLines();
        }

        private void OnColumnRemoved(object sender, EventArgs ev)
        {
            UpdateLadderPanelWidth();
            DrawGridLines();
        }

        /// <summary>
        /// Occurs when an element is added.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event parameters.</param>
        private void OnElementAdded(object sender, LadderElementEventArgs e)
        {
            // Reset then set re-evaluates the read-only column adorner, since the added element
            // may be a PanelHmi element that requires it.
            ResetLastColumnAdorner();
            SetLastColumnAdorner();
            // False keeps the panel from shrinking while elements are being added.
            UpdateLadderPanelHeight(false);

            // If bringing a floating element (item is multi-selected and then dragged), bring into view this floating element.
            if (e.LadderElements != null)
            {
                // Scrolls to the tallest of the reported elements, the first one when several
                // share that height: for heights 1, 3, 3 and 2 the first element of height 3 is
                // brought into view.
                BringIntoView(e.LadderElements.First(elem => elem.Height == e.LadderElements.Max(el => el.Height)));
            }
        }

        /// <summary>
        /// Occurs when a row is added.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event parameters.</param>
        private void OnRowAdded(object sender, EventArgs e)
        {
            // Growth only: a new row never makes the panel shorter.
            UpdateLadderPanelHeight(false);
        }

        /// <summary>
        /// Occurs when an element is moved.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event parameters.</param>
        private void OnElementMoved(object sender, LadderElementEventArgs e)
        {
            // Null lists are skipped; an empty list passes null to BringIntoView, which then finds
            // nothing to show.
            if (e.LadderElements != null)
            {
                // Only the first moved element is scrolled into view.
                BringIntoView(e.LadderElements.FirstOrDefault());
            }
        }

        private void OnRungPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The read-only column adorner is shown only while the rung is selected; selection
            // also allows the panel to shrink to fit.
            if (e.PropertyName == "IsLadderSelected")
            {
                // Reset before set so the adorner is never added twice to the layer.
                if (_rungManager.IsLadderSelected)
                {
                    UpdateLadderPanelHeight(true);
                    ResetLastColumnAdorner();
                    SetLastColumnAdorner();
                }
                else
                {
                    // Deselecting hides the adorner whatever the rung's content.
                    ResetLastColumnAdorner();
                }
            }
        }

        /// <summary>
        /// Occurs when an element is removed.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event parameters.</param>
        private void OnElementRemoved(object sender, LadderElementEventArgs e)
        {
            // Shrinking is allowed because removing elements can leave the panel taller than the
            // rung needs.
            UpdateLadderPanelHeight(true);

            // Clears this panel's references to removed view models, so later moves and hover
            // checks do not act on elements that are no longer in the rung.
            foreach (LadderElementViewModel ladderElement in e.LadderElements)
            {
                // If the removed element is both the floating element and the last dropped
                // element, only _floatingElement is cleared, because of the else-if.
                if (ladderElement == _floatingElement)
                {
                    _floatingElement = null;
                }
                else if (ladderElement == _lastDroppedElement)
                {
                    _lastDroppedElement = null;
                }

                // Removing a PanelHmi element removes the adorner; it is not re-added here, so it
                // comes back only through the next SetLastColumnAdorner call.
                if (ladderElement.ElementType == ProgramElementTypes.PanelHmi)
                {
                    ResetLastColumnAdorner();
                }
            }
        }

        /// <summary>
        /// Occurs when element is added or removed.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event parameters.</param>
        private void OnLadderElementsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Prevent remaining floating element to remain invalidate of the rung animation
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // A Reset notification replaces the whole collection, so both element references
                // are cleared; Add, Remove and Move notifications are handled by the element
                // events instead.
                _floatingElement = null;
                _lastDroppedElement = null;
            }
        }

        private void OnLadderPanelHeightChanged(object sender, EventArgs eventArgs)
        {
            // The rung controller owns the height value; the panel only mirrors it.
            Height = _rungManager.LadderPanelHeight;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Begin the selection or deletion of a cell.
        /// </summary>
        /// <param name="e">The mouse event.</param>
        private void BeginSelectionOrDeletion(MouseEventArgs e)
        {
            // Both positions are stored so DragElement can ignore movements smaller than
            // LadderSettings.MoveThreshold; ResetFields sets them back to NaN.
            _clickedPosition = e.GetPosition(this);
            _absoluteClickedPosition = e.GetPosition(Application.Current.MainWindow);

            // GetCell may return null for a point outside the cell grid, in which case the click
            // neither selects nor deletes.
            LadderCell cell = GetCell(_clickedPosition);

            if (cell != null)
            {
                // Manage selection
                if (IsSelectionEnabled())
                {
                    // Retrieve the cell where the user clicked on
                    _clickedElement = _rungManager.LadderElements.GetItemFromCell(cell.Row, cell.Column);

                    // If user has click on an empty cell, an ladder empty element is created
                    // only in a non empty rung
                    if (_clickedElement == null || !_clickedElement.IsSelected)
                    {
                        // A click on a free cell creates an empty placeholder only within the
                        // rung's occupied height. maxBottom is one more than the lowest bottom
                        // edge of any non-empty element, defaulting to 1. With an element at row 2
                        // of height 1, maxBottom is 4, so rows 0 to 3 qualify, one row below the
                        // content included. In an empty rung only row 0 qualifies.
                        if (_clickedElement == null)
                        {
                            // Retrieve the max bottom of all items
                            int maxBottom = _rungManager.LadderElements.Where(ladderElt => ladderElt.ElementType != ProgramElementTypes.Empty)
                                                                       .Select(ladderElt => ladderElt.Row + ladderElt.Height + 1)
                                                                       .DefaultIfEmpty(1)
                                                                       .Max();

                            // Determine where the user has clicked, using the rung height
                            bool existingRow = cell.Row <= maxBottom - 1;

                            // If user has click outside the rung, nothing to do, return
                            if (!existingRow)
                            {
                                // Returns before the click offsets and drag flag are updated, so a
                                // click below the rung leaves those fields as they were.
                                return;
                            }

                            // The placeholder is an editing aid, so its creation runs between
                            // StackDeactivation and UnStackDeactivation.
                            _dirtyService.StackDeactivation();

                            // Placeholder with no connections; false is passed to AddNewElement
                            // here, as in the other non-floating creations in this class.
                            _clickedElement = _rungManager.AddNewElement(new LadderCell { Row = cell.Row, Column = cell.Column, LadderProgramElement = new LadderProgramElement(ProgramElementTypes.Empty), Connection = Connections.None }, false);

                            // Since all empty ladder Element were not floating mode at beginning, we have to let them in standard mode.
                            _clickedElement.IsFloating = false;

                            // Balances the StackDeactivation above; the placeholder is pruned
                            // later by RemoveEmptyCells unless something is built on it.
                            _dirtyService.UnStackDeactivation();
                        }

                        // Update selection
                        if (!_ilLadderController.IsMultiSelectionActivated && !_ilLadderController.IsExtendedSelectionActivated)
                        {
                            // A plain click replaces the selection at once. With the multi or
                            // extended selection modes active, the selection is updated on release
                            // in EndSelectionOrDeletion instead.
                            _ilLadderController.UpdateLadderSelection(_clickedElement, true);
                        }
                    }

                    // Position the potential floating element on the current mouse location.
                    if (_clickedElement != null)
                    {
                        // The offsets record where inside a multi-cell element the user grabbed
                        // it. A click on column 5 of an element starting at column 3 gives an
                        // offset of 2, which DragFloatingElement subtracts so the element keeps
                        // its grab point under the pointer.
                        _horizontalOffsetClick = cell.Column - _clickedElement.Column;
                        _verticalOffsetClick = cell.Row - _clickedElement.Row;
                    }

                    // Dragging is armed only when something is selected and neither
                    // multi-selection mode is active, so modifier clicks never start a move.
                    _canDragSelectedItem = _rungManager.SelectedElements.Any() && !_ilLadderController.IsExtendedSelectionActivated && !_ilLadderController.IsMultiSelectionActivated;

                    if (_canDragSelectedItem)
                    {
                        // Empty placeholder cells are pruned as soon as a drag is possible; the
                        // clicked element is passed to RemoveEmptyCells here, while other calls in
                        // this class pass null.
                        _rungManager.RemoveEmptyCells(_clickedElement);
                    }
                }
                // Manage deletion
                else if (IsDeleteMode())
                {
                    // Delete mode only previews on press: the targeted connection is marked in
                    // VirtualConnections, and EndSelectionOrDeletion removes it on release over
                    // the same item.
                    _modifiedItem = _rungManager.LadderElements.GetItemFromCell(cell.Row, cell.Column);                    
                    if (_modifiedItem != null)
                    {
                        // Any other tool that reaches delete mode marks nothing.
                        switch (_ilLadderController.SelectedTool.ElementType)
                        {
                            case ProgramElementTypes.DeleteConnection:
                                if (_modifiedItem.IsConnector)
                                {
                                    // DeleteConnection acts only on connectors and targets their
                                    // left link.
                                    _modifiedItem.VirtualConnections = Connections.Left;
                                }
                                break;
                            case ProgramElementTypes.FreeDrawingMode:
                                // FreeDrawingMode marks the top link of any element type.
                                _modifiedItem.VirtualConnections = Connections.Top;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// End the selection or deletion of a cell.
        /// </summary>
        /// <param name="e">The event argument.</param>
        private void EndSelectionOrDeletion(EventArgs e)
        {
            // Works for both mouse and drag releases; any other EventArgs leaves cell null and
            // nothing happens.
            LadderCell cell = null;
            MouseEventArgs mouseArgs = e as MouseEventArgs;
            if (mouseArgs != null)
            {
                cell = GetCell(mouseArgs.GetPosition(this));
            }

            // Checked after the mouse case; each branch only runs for its own argument type.
            DragEventArgs draggingArgs = e as DragEventArgs;
            if (draggingArgs != null)
            {
                cell = GetCell(draggingArgs.GetPosition(this));
            }

            // In delete mode the press/release pair must hit the same item; in other modes a
            // release toggles selection only when no drag or line drawing took place.
            if (IsDeleteMode() && cell != null)
            {
                // Remove connection when in delete mode
                LadderElementViewModel ladderItem = _rungManager.LadderElements.GetItemFromCell(cell.Row, cell.Column);                
                if (ladderItem != null)
                {
                    // If the pointer left the pressed item, DragElement has already cleared
                    // _modifiedItem, so the comparison fails and nothing is deleted.
                    if (ladderItem == _modifiedItem)
                    {
                        switch (_ilLadderController.SelectedTool.ElementType)
                        {
                            case ProgramElementTypes.DeleteConnection:
                                if (ladderItem.IsConnector)
                                {
                                    // The left neighbour is the element on the same row whose
                                    // right edge meets this cell: an element at column 2 with
                                    // width 2 ends at 4 and matches a connector at column 4. Its
                                    // Right link is removed together with the connector's Left
                                    // link.
                                    LadderElementViewModel itemToDrop = _rungManager.LadderElements.FirstOrDefault(el => el.Row == ladderItem.Row && el.Column + el.Width == ladderItem.Column);

                                    // Before and after connection states are keyed by entity so
                                    // the change can be reported as a single connection edit.
                                    Dictionary<LadderEntity, Connections> previousConnections = new Dictionary<LadderEntity, Connections>();
                                    Dictionary<LadderEntity, Connections> updatedConnections = new Dictionary<LadderEntity, Connections>();
                                    previousConnections.Add(ladderItem.Entity, ladderItem.Connections);
                                    // Only the Left bit is cleared; Top, Bottom and Right are
                                    // kept. For example Left|Top becomes Top.
                                    Connections newConnections = ladderItem.Connections & ~Connections.Left;
                                    updatedConnections.Add(ladderItem.Entity, newConnections);
                                    // No neighbour means only the connector itself is reported.
                                    if (itemToDrop != null)
                                    {
                                        previousConnections.Add(itemToDrop.Entity, itemToDrop.Connections);
                                        updatedConnections.Add(itemToDrop.Entity, itemToDrop.Connections & ~Connections.Right);
                                    }

                                    // Prevent connector without any connection
                                    if (newConnections == Connections.None || newConnections == Connections.Right)
                                    {
                                        // A connector left with no link, or only a Right link, is
                                        // removed through RemoveLadderElements instead: Left|Right
                                        // becomes Right and the whole connector goes.
                                        RungControllerChanges.RemoveLadderElements(_rungManager.Entity.Id, new List<LadderElementViewModel> { ladderItem }, new List<LadderElementViewModel>());
                                    }
                                    else
                                    {
                                        // Otherwise the remaining links are reported as an edit of
                                        // both entities.
                                        RungControllerChanges.DrawLine(_rungManager.Entity.Id, previousConnections, updatedConnections);
                                    }
                                    // After the change is reported, the view models are updated to
                                    // match and the delete preview is cleared.
                                    ladderItem.VirtualConnections = Connections.None;
                                    ladderItem.Connections &= ~Connections.Left;

                                    // Prevent a connector with only a right connection
                                    if (ladderItem.Connections == Connections.Right)
                                    {
                                        // Mirrors the removal rule above on the view model, so a
                                        // right-only connector is shown as unconnected.
                                        ladderItem.Connections = Connections.None;
                                    }
                                    if (itemToDrop != null)
                                    {
                                        itemToDrop.Connections &= ~Connections.Right;
                                    }                                    
                                }
                                break;
                            case ProgramElementTypes.FreeDrawingMode:
                                // The element above is the one on the previous row whose right
                                // edge lines up with this item's right edge: for an item at row 3,
                                // column 4, width 1, it is the element at row 2 whose Column +
                                // Width is 5. Its Bottom link is removed with this item's Top
                                // link.
                                LadderElementViewModel itemToTop = _rungManager.LadderElements.FirstOrDefault(el => el.Row == ladderItem.Row - 1 && el.Column + el.Width == ladderItem.Column + ladderItem.Width);

                                Dictionary<LadderEntity, Connections> previousConnectionsTop = new Dictionary<LadderEntity, Connections>();
                                Dictionary<LadderEntity, Connections> updatedConnectionsTop = new Dictionary<LadderEntity, Connections>();
                                previousConnectionsTop.Add(ladderItem.Entity, ladderItem.Connections);
                                // Only Top is cleared: Top|Right becomes Right.
                                Connections newConnectionsTop = ladderItem.Connections & ~Connections.Top;
                                updatedConnectionsTop.Add(ladderItem.Entity, newConnectionsTop);
                                if (itemToTop != null)
                                {
                                    previousConnectionsTop.Add(itemToTop.Entity, itemToTop.Connections);
                                    updatedConnectionsTop.Add(itemToTop.Entity, itemToTop.Connections & ~Connections.Bottom);
                                }

                                // Prevent connector without any connection
                                if (newConnectionsTop == Connections.None || newConnectionsTop == Connections.Bottom)
                                {
                                    // Unlike DeleteConnection, this removal applies to any element
                                    // type left with no link or only a Bottom link.
                                    RungControllerChanges.RemoveLadderElements(_rungManager.Entity.Id, new List<LadderElementViewModel> { ladderItem }, new List<LadderElementViewModel>());
                                }
                                else
                                {
                                    RungControllerChanges.DrawLine(_rungManager.Entity.Id, previousConnectionsTop, updatedConnectionsTop);
                                }
                                ladderItem.VirtualConnections = Connections.None;
                                // The view model is updated after the change is reported; a
                                // bottom-only element is then shown as unconnected.
                                ladderItem.Connections &= ~Connections.Top;
                                if (ladderItem.Connections == Connections.Bottom)
                                {
                                    ladderItem.Connections = Connections.None;
                                }
                                if (itemToTop != null)
                                {
                                    itemToTop.Connections &= ~Connections.Bottom;
                                }
                                break;
                        }
                        // Pruning after the deletion removes placeholders that lost their last
                        // link.
                        _rungManager.RemoveEmptyCells(null);
                    }                                  
                }
            }
            else if (cell != null && !_isDragging && !_isDrawingLine)
            {
                // Manage (de)selection with control and shift keys
                bool multiSelectionActivated = _ilLadderController.IsMultiSelectionActivated || _ilLadderController.IsExtendedSelectionActivated;
                // With Ctrl or Shift style selection active, the release toggles the item under
                // the pointer; a null item is passed to UpdateLadderSelection unchanged.
                if (multiSelectionActivated)
                {
                    LadderElementViewModel item = _rungManager.LadderElements.GetItemFromCell(cell.Row, cell.Column);
                    _ilLadderController.UpdateLadderSelection(item, false);
                }

                // Placeholders are kept while a multi-selection is being built and pruned after a
                // plain click.
                if (!_ilLadderController.IsMultiSelectionActivated && !_ilLadderController.IsExtendedSelectionActivated)
                {
                    _rungManager.RemoveEmptyCells(null);
                }
            }
        }

        /// <summary>
        /// Manage the line drawing begining in different mode
        /// </summary>
        /// <param name="e">The mouse event argument</param>
        private void BeginDrawLine(MouseButtonEventArgs e)
        {
            // IsDragDropEnabled also prepares floating elements when the Empty tool is active, so
            // calling it is not free of side effects. A keyboard drawing in progress keeps the
            // mouse from restarting the line.
            if (IsDragDropEnabled(e) && !_isKeyboardDrawing)
            {
                var position = e.GetPosition(this);
                LadderCell cell = GetCell(position);

                // The mouse entry point passes false; the public overload defaults to a keyboard
                // start.
                BeginDrawLine(cell, false);
            }
        }

        /// <summary>
        /// Starts a line at a cell, or, with no cell, at the first selected element or the previous
        /// anchor. Only the drawing tools recognised by DrawingHelper.IsDrawingTool start a line.
        /// </summary>
        public void BeginDrawLine(LadderCell cell = null, bool fromKeyboard = true)
        {
            // Any other tool returns without changing state.
            if (DrawingHelper.IsDrawingTool(ProgramEditorContext.SelectedTool.ElementType))
            {
                // A second start while drawing is ignored, so the anchor and recorded segments
                // stay intact.
                if (!_isDrawingLine)
                {
                    // The deactivation pushed here stays open until EndDrawing, which issues the
                    // matching UnStackDeactivation calls.
                    _dirtyService.StackDeactivation();
                    _isDrawingLine = true;
                    _isKeyboardDrawing = fromKeyboard;
                    // With no cell given (keyboard start), the first selected element's origin is
                    // used, or failing that the previous anchor.
                    if (cell == null)
                    {
                        cell = CreateCellUsingSelectedElement();
                        if (cell == null)
                        {
                            // We don't know where to position the element, quit.
                            return;
                        }
                    }
                    // Simple-click handling is re-enabled for each new line; DrawLine disables it
                    // when an undo leaves the line empty.
                    _disableSimpleClick = false;
                    _drawingLine.Clear();
                    // The anchor is not recorded in _drawingLine until the pointer first moves to
                    // another cell; see DrawLine.
                    _firstDrawingCell = cell;

                    // Retrieve the cell where the first click was made (if the user has not click on a empty cell)
                    LadderElementViewModel ladderElement = _rungManager.LadderElements.GetItemFromCell(cell.Row, cell.Column);
                    // An empty anchor cell receives a Contact-type element so the first segment
                    // has something to connect to, whichever cell the pointer moves to next.
                    if (ladderElement == null)
                    {
                        // Create an empty element with negative connection to be valid in all situation (when second click column is different)
                        cell.LadderProgramElement = new LadderProgramElement(ProgramElementTypes.Contact);
                        // AddNewElement receives the same cell instance, whose
                        // LadderProgramElement was just set.
                        ladderElement = _rungManager.AddNewElement(cell, false);

                        // Since all empty ladder Element were not floating mode at beginning, we have to let them in standard mode.
                        ladderElement.IsFloating = false;

                        // Tells DrawLine that the anchor element was created by this line, so its
                        // connections are not counted as already present.
                        _creatingFirstDrawingElement = true;
                    }

                    // The element is selected when the draw line begins
                    _ilLadderController.UpdateLadderSelection(ladderElement, true);

                    // Offsets locate the selection box inside a multi-cell element: cell column 6
                    // in an element starting at column 5 gives 1.
                    ladderElement.SelectionPositionColumn = cell.Column - ladderElement.Column;
                    ladderElement.SelectionPositionRow = cell.Row - ladderElement.Row;
                }
            }
        }

        /// <summary>
        /// Commits the current line when apply is true and rolls it back otherwise. In both cases
        /// it resets the drawing state, re-validates connections and stores the new baseline
        /// connections. DropLadderPanel calls it on every release, even when no line is in
        /// progress.
        /// </summary>
        public void EndDrawing(bool apply = true, LadderCell cell = null)
        {
            // Without a release cell, the first selected element or the anchor stands in as the
            // end cell.
            if (cell == null)
            {
                cell = CreateCellUsingSelectedElement();
            }
            // Commit and rollback push different stack operations before the common
            // UnStackDeactivation calls at the end.
            if (apply)
            {
                _dirtyService.StackActivation();
            }
            else
            {
                _dirtyService.StackDeactivation();
            }
            // A simple click is a press and release on the same column-0 cell while no segment was
            // recorded; it toggles the link between that cell and the left rail instead of drawing
            // a line.
            if (apply && !_disableSimpleClick)
            {
                // Simple click behavior
                if (_rungManager != null && cell != null && _isDrawingLine &&
                    _firstDrawingCell != null && _firstDrawingCell.Row == cell.Row && _firstDrawingCell.Column == cell.Column
                    && cell.Column == 0 && _drawingLine.Any() == false)
                {
                    // Looked up again, because the anchor may have been removed since the press.
                    LadderElementViewModel ladderElement = _rungManager.LadderElements.GetItemFromCell(cell.Row, cell.Column);

                    // Tools other than the three handled below do nothing on a simple click.
                    switch (_ilLadderController.SelectedTool.ElementType)
                    {
                        // With the Contact tool the cell gains a Right link, creating a
                        // Contact-type element first when the cell is empty.
                        case ProgramElementTypes.Contact:
                            if (ladderElement == null)
                            {
                                cell.LadderProgramElement = new LadderProgramElement(ProgramElementTypes.Contact);
                                ladderElement = _rungManager.AddNewElement(cell, false);

                                // Since all empty ladder Element were not floating mode at beginning, we have to let them in standard mode.
                                ladderElement.IsFloating = false;
                            }
                            Dictionary<LadderEntity, Connections> cellPreviousConnection = new Dictionary<LadderEntity, Connections>(){{ladderElement.Entity, ladderElement.Connections}};
                            // The previous state is captured before the bit is set, so the
                            // reported change is exactly the added Right link.
                            ladderElement.Connections |= Connections.Right;
                            Dictionary<LadderEntity, Connections> cellUpdatedConnection = new Dictionary<LadderEntity, Connections>() { { ladderElement.Entity, ladderElement.Connections } };
                            // A Right link that was already present produces identical before and
                            // after values.
                            RungControllerChanges.DrawLine(_rungManager.Entity.Id, cellPreviousConnection, cellUpdatedConnection);
                            break;

                        // DeleteLine and FreeDrawingMode remove the Right link; an empty cell has
                        // nothing to erase.
                        case ProgramElementTypes.DeleteLine:
                        case ProgramElementTypes.FreeDrawingMode:     
                            if (ladderElement != null)
                            {
                                Dictionary<LadderEntity, Connections> previousConnection = new Dictionary<LadderEntity, Connections>() { { ladderElement.Entity, ladderElement.Connections } };
                                // Only the Right bit is cleared, so Left|Right becomes Left.
                                ladderElement.Connections &= ~Connections.Right;
                                Dictionary<LadderEntity, Connections> updatedConnection = new Dictionary<LadderEntity, Connections>() { { ladderElement.Entity, ladderElement.Connections } };
                                // A connector with no links left is reported as removed and taken
                                // out of the rung; other elements keep their now-empty state and
                                // the change is reported as an erase.
                                if (ladderElement.Connections == Connections.None && ladderElement.IsConnector)  
                                {
                                    // Remove the empty element by sending an implicit removal
                                    RungControllerChanges.RemoveLadderElements(_rungManager.Entity.Id, new List<LadderElementViewModel> { ladderElement }, new List<LadderElementViewModel>());
                                    _rungManager.RemoveElement(ladderElement);
                                }
                                else
                                {
                                    // Made a connection empty
                                    RungControllerChanges.EraseLine(_rungManager.Entity.Id, previousConnection, updatedConnection);
                                }
                            }
                            break;
                    }
                    // -1 hides the selection box position marker on the element.
                    if (ladderElement != null)
                    {
                        ladderElement.SelectionPositionColumn = -1;
                        ladderElement.SelectionPositionRow = -1;
                    }
                }
            }

            // The flags are cleared before the recorded segments are processed, so IsDrawing
            // already reads false while the changes are applied.
            _isDrawingLine = false;
            _firstDrawingCell = null;
            _creatingFirstDrawingElement = false;
            _isKeyboardDrawing = false;

            // Walks backwards, so on rollback the later segments are undone before the earlier
            // ones they were built on.
            for (int i = _drawingLine.Count - 1; i >= 0; i--)
            {
                if (!apply)
                {
                    // Rollback puts each touched cell back to the connections it had when first
                    // recorded; an unselected connector or empty element left with no link is
                    // removed by RestoreDrawingElementConnections.
                    RestoreDrawingElementConnections(_drawingLine[i], true);
                }

                if (_drawingLine[i].Cell != null)
                {
                    if (apply)
                    {
                        // Erasing tools only marked links as virtual during the drag; on commit
                        // those marked links are subtracted from the real connections. For example
                        // Left|Right with Right marked becomes Left.
                        if (_ilLadderController.SelectedTool.ElementType == ProgramElementTypes.FreeDrawingMode || _ilLadderController.SelectedTool.ElementType == ProgramElementTypes.DeleteLine)
                        {
                            _drawingLine[i].Cell.Connections &= ~_drawingLine[i].Cell.VirtualConnections;
                        }
                        else
                        {
                            // Drawing already changed the real connections, so the entity is only
                            // forced dirty.
                            _drawingLine[i].Cell.Entity.ForceDirty();
                        }
                    }
                    // Preview markers are cleared for every recorded cell, whether committed or
                    // rolled back.
                    _drawingLine[i].Cell.SelectionPositionColumn = -1;
                    _drawingLine[i].Cell.SelectionPositionRow = -1;
                    _drawingLine[i].Cell.VirtualConnections = Connections.None;
                }
            }
            // Builds one before/after pair per entity; the first record of an entity wins, so a
            // cell visited twice reports its state before the whole line.
            if (apply == true && _drawingLine.Count > 0)
            {
                var previousConnections = new Dictionary<LadderEntity, Connections>();
                var updatedConnections = new Dictionary<LadderEntity, Connections>();
                // Cells that had no links before and have none after are skipped, so placeholders
                // created and abandoned during an erase are not reported.
                foreach (var element in _drawingLine)
                {
                    // The after value is read from the live view model, so it reflects the commit
                    // applied in the loop above.
                    if (element.ExistingConnections != Connections.None || element.Cell.Connections != Connections.None)
                    {     
                        // ContainsKey guards against the duplicate-key exception Dictionary.Add
                        // throws when a line crosses the same entity twice.
                        if (!previousConnections.ContainsKey(element.Cell.Entity))
                        {
                            previousConnections.Add(element.Cell.Entity, element.ExistingConnections);
                        }

                        if (!updatedConnections.ContainsKey(element.Cell.Entity))
                        {
                            updatedConnections.Add(element.Cell.Entity, element.Cell.Connections);
                        }

                    }
                }
                // Both dictionaries are filled from the same filtered records, so they are always
                // empty or non-empty together.
                if (previousConnections.Any() || updatedConnections.Any())
                {
                    // The drawing tool reports a DrawLine change and the erasing tools an
                    // EraseLine change; other tools report nothing.
                    if (_ilLadderController.SelectedTool.ElementType == ProgramElementTypes.Contact)
                    {
                        RungControllerChanges.DrawLine(_rungManager.Entity.Id, previousConnections, updatedConnections);
                    }
                    else if (_ilLadderController.SelectedTool.ElementType == ProgramElementTypes.DeleteLine || _ilLadderController.SelectedTool.ElementType == ProgramElementTypes.FreeDrawingMode)
                    {
                        RungControllerChanges.EraseLine(_rungManager.Entity.Id, previousConnections, updatedConnections);
                    }
                }
            }
            // Cleared before pruning, so the next line starts from an empty record.
            _drawingLine.Clear();
            _rungManager.RemoveEmptyCells(null);
            if (_rungManager != null)
            {
                // Non-empty elements are validated, then every element stores its current
                // connections as the initial connections for the next edit; the order matters
                // because validation may change connections.
                foreach (var element in _rungManager.LadderElements.Where(e => !e.IsEmpty))
                {
                    _rungManager.LadderElements.ValidateConnections(element);
                }
                // Baseline for later restores, such as the initial connection state used when a
                // drag starts.
                foreach (var ladderCell in _rungManager.LadderElements)
                {
                    ladderCell.StoreInitialConnection();
                }
            }
            // Two UnStackDeactivation calls end this method: one for the stack operation pushed
            // above and one for the deactivation pushed when BeginDrawLine started the line.
            _dirtyService.UnStackDeactivation();
            _dirtyService.UnStackDeactivation();
        }

        /// <summary>
        /// Picks a cell from the first selected element's origin (top-left for multi-cell
        /// elements), else the anchor instance itself, not a copy, else null.
        /// </summary>
        private LadderCell CreateCellUsingSelectedElement()
        {
            LadderElementViewModel firstSelectedRungElement = _rungManager.SelectedElements.FirstOrDefault();
            LadderCell cell = null;
            // A new LadderCell is built, so later changes to it do not move the selected element.
            if (firstSelectedRungElement != null)
            {
                cell = new LadderCell { Row = firstSelectedRungElement.Row, Column = firstSelectedRungElement.Column };
            }
            else if (_firstDrawingCell != null)
            {
                // we will draw a contact element at last clicked coordinates.
                cell = _firstDrawingCell;
            }
            // Null means there is no selection and no anchor; BeginDrawLine returns early in that
            // case.
            return cell;
        }

        /// <summary>
        /// Draw a line in contact or erase mode
        /// </summary>
        /// <param name="newCell">The position where the user has clicked</param>
        /// <param name="erase">If erase is selected should be true</param>
        private void DrawLine(LadderCell newCell, bool erase, bool isFirstCell = false)
        {
            // Extends the current line to newCell. It records each touched cell as a
            // DrawingElement and updates that cell's real or virtual connections with the pair of
            // links joining it to the previous cell. Moving back onto the previous cell undoes the
            // last segment instead.
            if (!IsDrawLineAllowed(erase, newCell))
            {
                return;
            }

            // Remove _first Drawing cell
            if (_firstDrawingCell != null && !_drawingLine.Any())
            {
                // The first move off the anchor records the anchor through a recursive call.
                // _firstDrawingCell and the creation flag are cleared first, so IsDrawLineAllowed
                // accepts the anchor and the recursion runs only once. isFirstCell tells that call
                // whether the anchor element was created by this line.
                if ((_firstDrawingCell.Row != newCell.Row) || (_firstDrawingCell.Column != newCell.Column))
                {
                    // Copied to a local because the field is nulled before the recursive call.
                    LadderCell drawingCell = _firstDrawingCell;
                    _firstDrawingCell = null;
                    var isCellCreation = _creatingFirstDrawingElement;
                    _creatingFirstDrawingElement = false;
                    // With no previous record, this call only records the anchor as the line's
                    // first element and selects it.
                    DrawLine(drawingCell, erase, isCellCreation);
                }
            }

            // Retrieve the cell (allready existing in ladder or not) where the user has clicked
            LadderElementViewModel ladderItem = _rungManager.LadderElements.GetItemFromCell(newCell.Row, newCell.Column);

            // Find the nearest connections
            DrawingElement lastElement = _drawingLine.LastOrDefault();
            // ElementAtOrDefault returns null when fewer than two cells are recorded, which
            // disables the undo check below.
            DrawingElement penultimate = _drawingLine.ElementAtOrDefault(_drawingLine.Count - 2);

            // The penultimate record's element, used when stepping back.
            LadderElementViewModel penultimateItem = penultimate == null ? null : penultimate.Cell;

            // Manage click on previous cell
            if (penultimate != null && penultimateItem != null && lastElement != null && penultimate.Row == newCell.Row && penultimate.Column == newCell.Column)
            {
                // Stepping back onto the penultimate cell undoes the last segment: a cell created
                // by the line is removed, an existing one gets its recorded connections back.
                RemoveDrawingElement(lastElement);
                _drawingLine.RemoveAt(_drawingLine.Count - 1);

                // Select the previous item
                _ilLadderController.UpdateLadderSelection(penultimateItem, true);

                // Position the selection box on this item
                penultimateItem.SelectionPositionColumn = penultimate.Column - penultimateItem.Column;
                penultimateItem.SelectionPositionRow = penultimate.Row - penultimateItem.Row;

                // The penultimate cell's connections are also restored; when that leaves it
                // without links it was removed, so its record is dropped as well.
                if (RestoreDrawingElementConnections(penultimate, false, true))
                {
                    // Dropping it shortens the line by two records in total.
                    _drawingLine.RemoveAt(_drawingLine.Count - 1);
                    if (_drawingLine.Any() == false)
                    {
                        // An emptied line makes this cell the new anchor and disables simple-click
                        // handling, so the release is not read as a click on the rail.
                        _firstDrawingCell = newCell;
                        _disableSimpleClick = true;
                    }
                }
                // A step back never draws anything new.
                return;
            }

            // drawingConnections is added to the previous cell and existingConnections is the
            // mirrored link on the new cell: moving right from column 3 to column 4 gives Right on
            // column 3 and Left on column 4.
            Connections drawingConnections = Connections.None;
            Connections existingConnections = Connections.None;
            DrawingDirection direction = DrawingDirection.None;

            // The first recorded cell has no predecessor, so it gets no link from a direction.
            if (lastElement != null)
            {
                // check keyboard limit movements
                if (!DrawingHelper.IsDrawingMoveValid(lastElement.Row, lastElement.Column, newCell, _rungManager.PouController.ColumnCount))
                {
                    // A step rejected by DrawingHelper.IsDrawingMoveValid changes nothing and
                    // records nothing.
                    return;
                }
            }

            bool canDrawBeforeLastClick;
            bool canDrawBeforeClick;
            bool canDrawInNextCell;
            bool isOnTheSameCell;
            if (lastElement != null)
            {
                // While drawing (erase false) all three conditions hold. While erasing, only
                // connectors and function blocks, or an empty target for canDrawBeforeClick, may
                // have links removed.
                canDrawBeforeLastClick = lastElement.Cell.IsConnector || lastElement.Cell.IsFunctionBlock || erase == false;
                canDrawBeforeClick = ladderItem == null || ladderItem.IsConnector || ladderItem.IsFunctionBlock || erase == false;
                // Vertical links are allowed with DeleteLine. Otherwise each end must be either
                // the rightmost cell of a plain element (width 1, or the last column of a wider
                // element), or a function block or operator whose rows cover the other end's row.
                // For example, a block at row 2 with height 3 accepts rows 2 to 4.
                canDrawInNextCell = _ilLadderController.SelectedTool.ElementType == ProgramElementTypes.DeleteLine
                                    || ((lastElement.Cell == null
                                         || ((lastElement.Cell.Width == 1 || lastElement.Cell.Column + lastElement.Cell.Width - 1 == lastElement.Column)
                                             && !lastElement.Cell.IsFunctionBlock && !lastElement.Cell.IsOperator)
                                         || ((lastElement.Cell.IsFunctionBlock || lastElement.Cell.IsOperator)
                                             && newCell.Row < lastElement.Cell.Row + lastElement.Cell.Height
                                             && newCell.Row >= lastElement.Cell.Row))
                                        && (ladderItem == null
                                            || ((ladderItem.Width == 1 || ladderItem.Column + ladderItem.Width - 1 == newCell.Column)
                                                && !ladderItem.IsFunctionBlock && !ladderItem.IsOperator)
                                            || ((ladderItem.IsFunctionBlock || ladderItem.IsOperator)
                                                && lastElement.Row < ladderItem.Row + ladderItem.Height
                                                && lastElement.Row >= ladderItem.Row)));

                // Moving between two cells of the same multi-cell element adds no link and no
                // record.
                isOnTheSameCell = ladderItem != null && lastElement.Cell.Entity != null && ladderItem.Entity != null && lastElement.Cell.Entity.Id == ladderItem.Entity.Id;

                if (isOnTheSameCell)
                {
                    return;
                }

                // The direction is derived from the last recorded cell to the new one;
                // DrawingDirection.None adds no link.
                direction = DrawingHelper.FindDrawingDirection(lastElement.Column, lastElement.Row, newCell);

                switch (direction)
                {
                    // Determine the directions of the connections
                    case DrawingDirection.Top: // Top
                        // Vertical links need both an eligible target and the right-edge or
                        // row-span rule above.
                        if (canDrawBeforeClick && canDrawInNextCell)
                        {
                            drawingConnections |= Connections.Top;
                            existingConnections |= Connections.Bottom;
                        }
                        break;
                    case DrawingDirection.Bottom: // Bottom
                        if (canDrawBeforeClick && canDrawInNextCell)
                        {
                            drawingConnections |= Connections.Bottom;
                            existingConnections |= Connections.Top;
                        }
                        break;
                    case DrawingDirection.Left: // Left
                        // Horizontal links need only one eligible end.
                        if (canDrawBeforeLastClick || canDrawBeforeClick)
                        {
                            drawingConnections |= Connections.Left;
                            existingConnections |= Connections.Right;
                        }
                        break;
                    case DrawingDirection.Right: // Right
                        if (canDrawBeforeLastClick || canDrawBeforeClick)
                        {
                            // The previous cell gets Right and the new cell gets Left.
                            drawingConnections |= Connections.Right;
                            existingConnections |= Connections.Left;

                            // Leaving a comparator from its first column to the right adds no link
                            // on either side.
                            if (lastElement.Cell.IsComparator && lastElement.Column == lastElement.Cell.Column) //Conversion to branch stuck the comparator to the bottom.
                            {
                                drawingConnections &= ~Connections.Right;
                                existingConnections &= ~Connections.Left;
                            }
                        }
                        break;
                }
            }

            // Only the previous cell receives drawingConnections; newCell gets its mirror below.
            if (lastElement != null && lastElement.Cell != null)
            {
                if (erase)
                {
                    // Remove the potential beginning line in delete mode
                    if (lastElement.Column == 0 && (lastElement.Cell.Connections & ~drawingConnections) == Connections.Left && _drawingLine.Count == 1)
                    {
                        // When erasing from a column-0 cell that is the only recorded cell, and
                        // its only other link is Left (the left rail), Left is marked too so the
                        // rail stub is erased with the line.
                        drawingConnections |= Connections.Left;
                    }
                    // Erasing only marks the links as virtual; EndDrawing subtracts them on
                    // commit, or leaves them on rollback.
                    lastElement.Cell.VirtualConnections |= drawingConnections;
                }
                else
                {
                    // Drawing adds real links and marks as virtual those that were not present
                    // when the cell was recorded: a cell recorded with Left that gains Right has
                    // Left|Right with Right marked.
                    lastElement.Cell.Connections |= drawingConnections;
                    lastElement.Cell.VirtualConnections = lastElement.Cell.Connections & ~lastElement.ExistingConnections;

                }
                // Pruning after each step removes placeholders the line has abandoned.
                _rungManager.RemoveEmptyCells(null);
            }

            if (!erase)
            {
                // The mirror link is put on the cell descriptor so a newly created element starts
                // with it.
                newCell.Connection |= existingConnections;
            }                       
            
            // The target cell is empty: an element is created for it and the step ends after
            // selecting it.
            if (ladderItem == null)
            {
                if (!erase)
                {
                    // Drawing fills empty cells with a Contact-type element carrying the mirror
                    // link.
                    newCell.LadderProgramElement = new LadderProgramElement(ProgramElementTypes.Contact);
                    ladderItem = _rungManager.AddNewElement(newCell, false);

                    // When a function block starts right after the new cell, the new cell loses
                    // its Right link unless the pointer arrived from the right.
                    LadderElementViewModel lastRightFbElement = _rungManager.LadderElements.GetItemFromCell(newCell.Row, newCell.Column + 1);
                    if (lastRightFbElement != null && lastRightFbElement.IsFunctionBlock
                        && direction != DrawingDirection.Left)
                    {
                        ladderItem.Connections &= ~Connections.Right;
                    }
                    // Recorded as a cell created by the line, so undo and rollback remove it
                    // instead of restoring connections.
                    _drawingLine.Add(new DrawingElement(ladderItem, true, ladderItem.Connections, ladderItem.Connections, newCell.Row, newCell.Column));

                    // Remove the potential beginning line while drawing
                    if (newCell.Column == 0 && _drawingLine.Count == 1)
                    {
                        // The first cell of a line drawn in column 0 is attached to the left rail.
                        ladderItem.Connections |= Connections.Left;
                    }
                    // Every link of a cell created by the line is new, so all of them are marked
                    // as virtual.
                    ladderItem.VirtualConnections = ladderItem.Connections;
                    ladderItem.IsFloating = false;
                }
                else
                {
                    // Erasing over an empty cell creates an EmptyElement placeholder with no
                    // links, so the line's path can still be recorded and undone.
                    newCell.Connection = Connections.None;
                    newCell.LadderProgramElement = new LadderProgramElement(ProgramElementTypes.EmptyElement);
                    ladderItem = _rungManager.AddNewElement(newCell, false);
                    ladderItem.IsFloating = false;
                    // Recorded as created by the line with no connections, so commit reports
                    // nothing for it.
                    _drawingLine.Add(new DrawingElement(ladderItem, true, Connections.None, Connections.None, newCell.Row, newCell.Column));
                }

                // Select the element
                _ilLadderController.UpdateLadderSelection(ladderItem, true);

                // The selection box follows the pen to the newly created cell.
                ladderItem.SelectionPositionColumn = newCell.Column - ladderItem.Column;
                ladderItem.SelectionPositionRow = newCell.Row - ladderItem.Row;
                // Newly created cells skip the connection merge below.
                return;
            }

            // Find the connections to add
            Connections addedConnections = ladderItem.Connections & ~ladderItem.VirtualConnections;
            // addedConnections holds the links the cell has that are not marked virtual: Left|Top
            // with Top marked gives Left.
            if (erase)
            {
                // Only mirror links the item really has are recorded for erasing, and they are
                // then marked for removal.
                _drawingLine.Add(new DrawingElement(ladderItem, false, existingConnections & ladderItem.Connections, ladderItem.Connections, newCell.Row, newCell.Column));
                // Erasing marks the links; the real connections stay until commit.
                ladderItem.VirtualConnections |= existingConnections;
            }
            else
            {
                // For an anchor created by this line, isFirstCell records no existing links, so
                // rollback does not keep links the line itself added.
                _drawingLine.Add(new DrawingElement(ladderItem, false, existingConnections & ~ladderItem.Connections, ladderItem.Connections, newCell.Row, newCell.Column, isFirstCell ? Connections.None : addedConnections));
                // The intersection between the added connections and the current connections of this item
                ladderItem.Connections |= existingConnections;
                // A line starting in column 0 on a cell without a left link gets one, attaching it
                // to the rail; this applies only to the first record.
                if (newCell.Column == 0 && newCell.Connection == Connections.None && _drawingLine.Count == 1 && ladderItem.Connections.HasFlag(Connections.Left) == false)
                {
                    ladderItem.Connections |= Connections.Left;
                }
                // Everything except links that were present and unmarked before this step is
                // highlighted: a cell with Left that receives Top ends with Left|Top and Top
                // marked.
                ladderItem.VirtualConnections = ladderItem.Connections & ~addedConnections;
            }

            // Select the element
            _ilLadderController.UpdateLadderSelection(ladderItem, true);

            // Same offset rule as in BeginDrawLine: position of the cell inside the element.
            ladderItem.SelectionPositionColumn = newCell.Column - ladderItem.Column;
            ladderItem.SelectionPositionRow = newCell.Row - ladderItem.Row;
        }

        /// <summary>
        /// Determine if Draw Line is allow or not
        /// </summary>
        /// <param name="erase">If erase is checked or not</param>
        /// <param name="cell">Cell where user has clicked</param>
        /// <returns>true if drawline is allowed</returns>
        private bool IsDrawLineAllowed(bool erase, LadderCell cell)
        {
            // No draw, user not in drawing mode
            if (!_isDrawingLine)
            {
                // No line was started by BeginDrawLine, so there is nothing to extend.
                return false;
            }

            // No draw, user clicked in the same cell = First Click
            if (_firstDrawingCell != null && (_firstDrawingCell.Row == cell.Row && _firstDrawingCell.Column == cell.Column))
            {
                // Staying on the anchor cell is not a move.
                return false;
            }

            // No draw, no space for right parenthesis
            if ((erase == false) && (cell.Column + 1 == IlLadderController.MaxColumnCount))
            {
                // Drawing needs one column to the right of the cell, so the last column index
                // (MaxColumnCount - 1) is refused unless erasing: with MaxColumnCount 11, column
                // 10 is refused.
                return false;
            }
            // The anchor and recorded segments never coexist: the first segment consumes the
            // anchor, and undo restores it only once the record is empty.
            if (_firstDrawingCell != null && _drawingLine.Any())
            {
                return false;
            }
            // Null until the first cell is recorded.
            DrawingElement lastElement = _drawingLine.LastOrDefault();

            // the last element is the last cell where the user has clicked
            if (lastElement != null && lastElement.Column == cell.Column && lastElement.Row == cell.Row)
            {
                // Repeated events over the last recorded cell add nothing.
                return false;
            }

            // The tool decides the mode: Contact draws, DeleteLine erases, and a mismatched flag
            // or any other tool is refused.
            switch (ProgramEditorContext.SelectedTool.ElementType)
            {
                case ProgramElementTypes.Contact:
                    return erase == false;
                case ProgramElementTypes.DeleteLine:
                    return erase;
            }

            return false;
        }

        /// <summary>
        /// Put back the connection of the last DrawingElement
        /// </summary>
        /// <param name="element">The drawing element</param>
        /// <param name="useExistingConnections">Use the existing connections</param>
        /// <param name="addVirtual">Force the addition of the virtual connections</param>
        /// <returns>True if the element is removed</returns>
        private bool RestoreDrawingElementConnections(DrawingElement element, bool useExistingConnections = false, bool addVirtual = false)
        {
            // Restores a recorded cell and reports whether it is now an unlinked connector or
            // empty element. Unselected ones are removed here; selected ones are kept but still
            // reported true.
            if (element != null && element.Cell != null)
            {
                // The element is looked up by the element's current row and column, not taken from
                // the record.
                LadderElementViewModel item = _rungManager.LadderElements.GetItemFromCell(element.Cell.Row, element.Cell.Column);
                if (item != null)
                {
                    // Use SavedConnections by default, or ExistingConnections if element is retrieved while Line drawing
                    item.Connections = useExistingConnections ? element.ExistingConnections : element.SavedConnections;

                    // With addVirtual the cell is being stepped back to and stays in the line:
                    // Contact keeps its drawn links, and DeleteLine unmarks the recorded links
                    // that were not virtual.
                    if (addVirtual)
                    {
                        if (_ilLadderController.SelectedTool.ElementType == ProgramElementTypes.Contact)
                        {
                            item.Connections |= element.VirtualConnections;
                        }
                        else if (_ilLadderController.SelectedTool.ElementType == ProgramElementTypes.DeleteLine)
                        {
                            // For ExistingConnections Left|Right and recorded VirtualConnections
                            // Right, only Left is unmarked.
                            item.VirtualConnections &= ~(element.ExistingConnections & ~element.VirtualConnections);
                        }
                    }
                    else if (_ilLadderController.SelectedTool.ElementType == ProgramElementTypes.DeleteLine)
                    {
                        // Without addVirtual, DeleteLine drops exactly the marks this record
                        // added.
                        item.VirtualConnections &= ~element.VirtualConnections;
                    }

                    // Delete the contact is is not linked to any branch
                    if (item.Connections == Connections.None)
                    {
                        // Only connectors and empty elements are removed for lack of links; other
                        // element types stay even when unlinked.
                        if (item.IsConnector || item.ElementType == ProgramElementTypes.Empty)
                        {
                            // The selected element survives so the selection is not lost; the
                            // return value below still reports it as unlinked.
                            if (item.IsSelected == false)
                            {
                                _rungManager.RemoveElement(item);
                                return true;
                            }
                        }
                    }
                    // Drawing highlights are recomputed from the restored links against the
                    // recorded existing ones.
                    if (_ilLadderController.SelectedTool.ElementType == ProgramElementTypes.Contact)
                    {
                        item.VirtualConnections = item.Connections & ~element.ExistingConnections;
                    }

                    // True also when the element remains because it is selected.
                    return item.Connections == Connections.None && (item.IsConnector || item.ElementType == ProgramElementTypes.Empty);
                }
            }
            // False when the record or its element is gone.
            return false;
        }

        /// <summary>
        /// Remove DrawingElement used while creating connections and return true if there are no connections left
        /// </summary>
        /// <param name="lastElement">The drawing element</param>
        /// <param name="addVirtual">Force the addition of the virtual connections</param>
        private void RemoveDrawingElement(DrawingElement lastElement, bool addVirtual = false)
        {
            // Cells created by the line are deleted outright; existing ones only get their
            // connections back.
            if (lastElement.IsVirtualCell)
            {
                _rungManager.RemoveElement(lastElement.Cell);
            }
            else
            {
                // addVirtual is passed through, and every caller in this class uses the default
                // false.
                RestoreDrawingElementConnections(lastElement, false, addVirtual);
            }
        }

        /// <summary>
        /// Rolls back an active line; the result tells the caller whether a line was cancelled.
        /// </summary>
        public bool CancelDrawing()
        {
            // EndDrawing with apply false restores every recorded cell and removes the cells the
            // line created.
            if (_isDrawingLine)
            {
                EndDrawing(false, null);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Keyboard drawing: extends the line one cell in the given direction from the last
        /// recorded cell, or from the anchor before the first step.
        /// </summary>
        public void DrawInDirection(DrawingDirection direction, bool erase)
        {
            // Starts with LadderCell defaults; a blocked direction leaves them unchanged before
            // DrawLine is called.
            LadderCell cell = new LadderCell();

            // The last recorded cell takes priority over the anchor.
            DrawingElement lastElement = _drawingLine.LastOrDefault();

            int row;
            int column;

            // Determine where is the last element
            if (lastElement == null && this._firstDrawingCell != null)
            {
                // Before the first step the anchor is the origin.
                row = this._firstDrawingCell.Row;
                column = this._firstDrawingCell.Column;
            }
            else if (lastElement != null)
            {
                // Row and column of the cell itself, which may be inside a multi-cell element.
                row = lastElement.Row;
                column = lastElement.Column;
            }
            else
            {
                // Neither a record nor an anchor: no line is in progress.
                return;
            }

            // Each direction checks the grid edge before setting the target.
            switch (direction)
            {
                case DrawingDirection.None:
                    return;
                case DrawingDirection.Top:
                    // Row 0 is the top edge.
                    if (row > 0)
                    {
                        cell.Column = column;
                        cell.Row = row - 1;
                    }
                    break;
                case DrawingDirection.Bottom:
                    // The new row never exceeds 254.
                    if (row < 254)
                    {
                        cell.Column = column;
                        cell.Row = row + 1;
                    }
                    break;
                case DrawingDirection.Left:
                    if (column > 0)
                    {
                        cell.Column = column - 1;
                        cell.Row = row;
                    }
                    break;
                case DrawingDirection.Right:
                    // The target column stays at most ColumnCount - 1 of the POU.
                    if (column < _rungManager.PouController.ColumnCount - 1)
                    {
                        cell.Column = column + 1;
                        cell.Row = row;
                    }
                    break;
            }
            // DrawLine applies the same checks as for mouse drawing.
            DrawLine(cell, erase);
        }

        /// <summary>
        /// Drags the element.
        /// </summary>
        /// <param name="args">The event argument which has triggered the drag.</param>
        private void DragElement(EventArgs args)
        {
            // Be aware that we are changing rung, do nothing.
            if (_ilLadderController.SelectedRung != _rungManager || _isKeyboardDrawing)
            {
                return;
            }

            // Stays at the origin when args is neither a mouse nor a drag event.
            Point position = default(Point);
            Point absolutePosition = default(Point);
            // Get the position of the mouse cursor.
            MouseEventArgs mouseEvenArgs = args as MouseEventArgs;
            // Mouse positions are taken relative to this panel and to the main window.
            if (mouseEvenArgs != null)
            {
                position = mouseEvenArgs.GetPosition(this);
                absolutePosition = mouseEvenArgs.GetPosition(Application.Current.MainWindow);
            }

            // Drag events carry their own positions, which override the mouse values when present.
            DragEventArgs dragEventArgs = args as DragEventArgs;
            if (dragEventArgs != null)
            {
                position = dragEventArgs.GetPosition(this);
                absolutePosition = dragEventArgs.GetPosition(Application.Current.MainWindow);
            }

            // Prevent small drag move (which would be involuntary).
            if (!double.IsNaN(_clickedPosition.X) && !double.IsNaN(_clickedPosition.Y)
                && !double.IsNaN(_absoluteClickedPosition.X) && !double.IsNaN(_absoluteClickedPosition.Y))
            {
                // Moves under MoveThreshold in both axes, measured either relative to the panel or
                // to the main window, are ignored. With a threshold of 4, a shift of (3, 2) is
                // ignored and (5, 0) in both measures proceeds. The check is skipped while the
                // click positions are NaN, as after ResetFields.
                if ((Math.Abs(position.X - _clickedPosition.X) < LadderSettings.MoveThreshold
                     && Math.Abs(position.Y - _clickedPosition.Y) < LadderSettings.MoveThreshold)
                    || (Math.Abs(absolutePosition.X - _absoluteClickedPosition.X) < LadderSettings.MoveThreshold
                     && Math.Abs(absolutePosition.Y - _absoluteClickedPosition.Y) < LadderSettings.MoveThreshold))
                {
                    return;
                }
            }

            // A position off the cell grid removes placement elements, while in selection mode
            // RemoveFloatingElement keeps them.
            LadderCell cell = GetCell(position);
            if (cell == null)
            {
                // Only a true result, meaning not in selection mode, clears the references.
                bool removed = RemoveFloatingElement();

                // Reset floating elements when the parent rung is unselected
                if (removed)
                {
                    _floatingElement = null;
                    _floatingElements = null;
                }
                return;
            }

            // Drawing mode
            if (IsDragDropEnabled(args))
            {
                // The cursor is refreshed for the tool before each step.
                UpdateCursor();
                // The Contact tool draws, DeleteLine erases, and any other enabled tool moves or
                // places the floating element.
                switch (ProgramEditorContext.SelectedTool.ElementType)
                {
                    case ProgramElementTypes.Contact:

                        DrawLine(cell, false);

                        break;
                    case ProgramElementTypes.DeleteLine:

                        DrawLine(cell, true);

                        break;
                    default:
                        // Also covers selection mode, where IsDragDropEnabled has just turned the
                        // selection into floating elements.
                        DragFloatingElement(cell);
                        break;
                }
            }
            else if (_modifiedItem!= null)
            {
                // Leaving the pressed item cancels the delete preview, so the release no longer
                // deletes.
                if (_modifiedItem.Column != cell.Column || _modifiedItem.Row != cell.Row)
                {
                    _modifiedItem.VirtualConnections = Connections.None;
                    _modifiedItem = null;
                }
            }
                // Cleared after every processed drag step, so MoveLadderPanel's hover suppression
                // lasts only until the pointer reaches a new item.
                _lastDroppedElement = null;

            // Only during drag-and-drop is the override cursor forwarded to the drag service.
            if (dragEventArgs != null)
            {
                // Updates mouse cursor according to OverrideCursor usage done by element views - Drag move current element during Drag operations
                _dragAndDropService.UpdateMouseStatus(Mouse.OverrideCursor);
            }
        }

        /// <summary>
        /// Moves the floating element or elements so the grab point follows the pointer cell, or
        /// creates a new floating element for a placement tool.
        /// </summary>
        private void DragFloatingElement(LadderCell cell)
        {
            // Drag multi selected elements
            cell.Row -= _verticalOffsetClick;
            // Subtracts the grab offset, turning the pointer cell into the element's target
            // origin: pointer column 7 with an offset of 2 targets column 5.
            cell.Column -= +_horizontalOffsetClick;

            // Drag single item or first multi-item found out-of-box
            if (_floatingElements != null && _clickedElement != null)
            {
                // Drag multi ladder up/down/left/right
                int deltaRow = cell.Row - _clickedElement.Row;
                // The whole group moves by the delta between the clicked element and its new
                // origin.
                int deltaColumn = cell.Column - _clickedElement.Column;

                // If a floating item is out of bounds cancel action
                if (_floatingElements.Any(i => !_rungManager.LadderElements.IsMoveValid(i, deltaColumn, 0, RowsCount, _ilLadderController.ColumnCount)))
                {
                    // The No cursor signals the refused move; nothing moves.
                    Mouse.OverrideCursor = Cursors.No;
                    return;
                }

                // Clears the refusal cursor once the move is acceptable.
                Mouse.OverrideCursor = null;
                // Zero deltas leave the elements in place.
                if (Math.Abs(deltaColumn) > 0 || Math.Abs(deltaRow) > 0)
                {
                    // Compute the boundaries of the floating element.
                    int top = _floatingElements.Min(i => i.Row);
                    // Bottom and right bounds are exclusive: elements on rows 2 to 4 give bottom
                    // 5, so with RowsCount 6 a deltaRow of 2 (bottom 7) is refused silently.
                    int bottom = _floatingElements.Max(i => i.Row + i.Height);
                    int left = _floatingElements.Min(i => i.Column);
                    int right = _floatingElements.Max(i => i.Column + i.Width);

                    // Check if floating items are near the rung's boundaries.
                    if ((top + deltaRow) >= 0 && (bottom + deltaRow) <= RowsCount
                        && (left + deltaColumn) >= 0 && (right + deltaColumn) <= _ilLadderController.ColumnCount)
                    {
                        // Move the floating al elements.
                        _rungManager.MoveElements(_floatingElements, deltaRow, deltaColumn, true);
                        // Marks the gesture as a drag so the release does not toggle selection.
                        _isDragging = true;
                    }
                }
            }
            // Drag single item
            else
            {
                // No live floating element: an existing floating element is adopted, or a new one
                // is created from the tool.
                if (_floatingElement == null || !_floatingElement.IsFloating)
                {
                    _floatingElement = null;

                    // A floating element already in the rung, such as one moved in from another
                    // rung, is adopted and the step ends; it moves on the next event.
                    if (_rungManager.LadderElements.Any(i => i.IsFloating))
                    {
                        // The first floating element in collection order is adopted.
                        _floatingElement = _rungManager.LadderElements.FirstOrDefault(i => i.IsFloating);
                        return;
                    }
                    // Creation needs a row inside the rung; the column check lets the pointer be
                    // one past the last column.
                    if (cell.Row >= 0 && cell.Column <= _ilLadderController.ColumnCount && cell.Row < RowsCount)
                    {
                        //Reset Connection
                        _rungManager.ResetTemporaryItems(true);
                        // When in Drag mode, new element is attached to mouse cursor and the user can place it where he wants
                        int elementWidth = ProgramElementTypeHelper.GetWidth(cell.LadderProgramElement.ElementType);
                        // Elements wider than one cell may not start in column 0 and are pushed to
                        // column 1.
                        if (cell.Column == 0 && elementWidth > 1)
                        {
                            cell.Column = 1;
                        }

                        // New elements start with a Left link. Branch-compatible tools also get
                        // Top when branching is enabled, except for actions, and EmptyElement gets
                        // Top only.
                        cell.Connection = Connections.Left;
                        // The tool from the controller and the element type on the cell are both
                        // checked.
                        if (_ilLadderController.IsBranchingEnabled() && ProgramElementTypeHelper.IsBranchCompatible(_ilLadderController.SelectedTool.ElementType) && !ProgramElementTypeHelper.IsAction(cell.LadderProgramElement.ElementType))
                        {
                            // if created operator is a branch...
                            cell.Connection |= Connections.Top;
                        }
                        else if (ProgramEditorContext.SelectedTool.ElementType == ProgramElementTypes.EmptyElement)
                        {
                            // Add top connection to empty Element for a better display
                            cell.Connection = Connections.Top;
                        }

                        // Now that the item does not have any top connection we have to update initial connection for others ladderElement
                        foreach (LadderElementViewModel item in _rungManager.LadderElements)
                        {
                            // The current connections of every element become the baseline before
                            // the new element and branch are added.
                            item.StoreInitialConnection();
                        }

                        // Any previous branch preview is removed before the new element is placed.
                        _rungManager.RemoveBranch();
                        // true creates the element as floating.
                        _floatingElement = _rungManager.AddNewElement(cell, true);

                        // No element was created, so the cursor is left unchanged.
                        if (_floatingElement != null)
                        {
                            // Cross drag out of rung: when out of the right boundaries compute the floating element coods to drop the item.
                            if (GetCell(Mouse.GetPosition(this)) != null && !_rungManager.LadderElements.IsMoveValid(_floatingElement, cell.Column - _floatingElement.Column, 0, RowsCount, _ilLadderController.ColumnCount))
                            {
                                // The new element is kept but shows the No cursor while its
                                // position is not valid.
                                Mouse.OverrideCursor = Cursors.No;
                                return;
                            }

                            // This update call is not a crucial information. It improves the
                            // visual aspect of the ladder while dragging items.
                            if (_ilLadderController.IsBranchingEnabled())
                            {
                                // Branch preview only when branching is enabled.
                                _rungManager.UpdateBranch(_floatingElement);
                            }

                            // A valid creation clears any refusal cursor.
                            Mouse.OverrideCursor = null;

                            return;
                        }
                    }
                }
                else
                {
                    // When in Move mode
                    if (cell.Row != _floatingElement.Row || cell.Column != _floatingElement.Column)
                    {
                        //Reset Connection                    
                        if (_floatingElement.IsFinal &&
                            !_floatingElement.IsFunctionBlock &&
                            _ilLadderController.SelectedTool.ElementType != ProgramElementTypes.Empty &&
                            cell.Column + _floatingElement.Width != _rungManager.PouController.ColumnCount)
                        {
                            // The ScrollE hint is given to a final element not touching the right
                            // edge, that is when Column + Width differs from the POU column count,
                            // except with the NoBranchingPoint tool.
                            if (_ilLadderController.SelectedTool.ElementType == ProgramElementTypes.NoBranchingPoint)
                            {
                                Mouse.OverrideCursor = null;
                            }
                            else
                            {
                                // The final element is away from the right edge.
                                Mouse.OverrideCursor = Cursors.ScrollE;
                            }
                        }
                        else if (_floatingElement.IsStartElement &&
                             _ilLadderController.SelectedTool.ElementType != ProgramElementTypes.Empty &&
                             cell.Column != 0)
                        {
                            // ScrollW hint: a start element away from column 0.
                            Mouse.OverrideCursor = Cursors.ScrollW;
                        }
                        else
                        {
                            // No hint otherwise.
                            Mouse.OverrideCursor = null;
                        }

                        // The cell is part of the ladder.
                        if (cell.Row >= 0 && cell.Column + _floatingElement.Width <= _ilLadderController.ColumnCount && cell.Row + _floatingElement.Height <= RowsCount)
                        {
                            // Function blocks are kept out of column 0 when moved, like wide
                            // elements on creation.
                            if (cell.Column == 0 && _floatingElement.IsFunctionBlock)
                            {
                                cell.Column = 1;
                            }
                            // The old branch preview is removed before validity is checked at the
                            // new place.
                            _rungManager.RemoveBranch();
                            // The delta is measured from the element's current origin to the
                            // target cell.
                            bool validMove = _rungManager.LadderElements.IsMoveValid(_floatingElement, cell.Column - _floatingElement.Column, cell.Row - _floatingElement.Row, RowsCount, _ilLadderController.ColumnCount);
                            // Outside selection mode the element follows the pointer even to an
                            // invalid cell, and the cursor shows the problem; in selection mode
                            // invalid moves are refused.
                            if (validMove || !IsSelectionEnabled())
                            {
                                // Resets the element's connections for the tool, then moves it.
                                MoveFloatingElement(cell);
                                
                                // The element is re-checked where it now stands, with a row limit
                                // of 255.
                                if (!_rungManager.LadderElements.IsMoveValid(_floatingElement, 0, 0, 255, _ilLadderController.ColumnCount))
                                {
                                    Mouse.OverrideCursor = Cursors.No;
                                }
                                else
                                {
                                    // A vertical element overlapping a function block, a
                                    // NoBranchingPoint, or a Diverge in the same column gets the
                                    // No cursor; only the first intersecting item is inspected.
                                    var items = _rungManager.LadderElements.GetIntersectingItems(_floatingElement);
                                    // Non-vertical elements, or elements with no overlap, keep the
                                    // current cursor.
                                    if(items.Any() && _floatingElement.IsVertical)
                                    {
                                        var item = items.First();
                                        if (item.IsFunctionBlock || item.ElementType == ProgramElementTypes.NoBranchingPoint || ( item.ElementType == ProgramElementTypes.Diverge && item.Column == _floatingElement.Column))
                                        {
                                            Mouse.OverrideCursor = Cursors.No;  
                                        }
                                    }
                                    
                                }
                            }
                            else
                            {
                                // A refused move in selection mode leaves the element in place.
                                Mouse.OverrideCursor = Cursors.No;
                            }
                            // This update call is not a crucial information. It improves the
                            // visual aspect of the ladder while dragging items.
                            if (validMove && (_ilLadderController.IsBranchingEnabled()))
                            {
                                // The branch preview is updated only for valid moves.
                                _rungManager.UpdateBranch(_floatingElement);
                            }
                        }
                        else
                        {
                            // Outside the rung, only function blocks show the refusal cursor;
                            // other elements stay where they were.
                            bool validMove = _rungManager.LadderElements.IsMoveValid(_floatingElement, cell.Column - _floatingElement.Column, cell.Row - _floatingElement.Row, RowsCount, _ilLadderController.ColumnCount);
                            // The element is not moved in this case.
                            if (!validMove && _floatingElement.IsFunctionBlock)
                            {
                                Mouse.OverrideCursor = Cursors.No;
                            }                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finishes a single floating element: an invalid position removes it. Outside selection
        /// mode the element must also pass ValidateItemsPosition, and the dropped element is
        /// remembered to limit hover updates.
        /// </summary>
        private bool DropFloatingElement()
        {
            // If a floating item is out of bounds cancel action
            if (!_rungManager.LadderElements.IsMoveValid(_floatingElement, 0, 0, 255, _ilLadderController.ColumnCount))
            {
                // Removal happens only outside selection mode; see RemoveFloatingElement.
                RemoveFloatingElement();
                return false;
            }

            // The selection-mode flag is passed to ValidateItemsPosition.
            bool validateItemPosition = _rungManager.ValidateItemsPosition(new List<LadderElementViewModel> { _floatingElement }, IsSelectionEnabled(), true);

            // In selection mode the element is kept whatever the validation result.
            if (!IsSelectionEnabled() && !validateItemPosition)
            {
                RemoveFloatingElement();
                return false;
            }
            // Placement drops set _lastDroppedElement, which MoveLadderPanel uses to ignore moves
            // until the pointer reaches another item.
            if (!IsSelectionEnabled())
            {
                _lastDroppedElement = _floatingElement;
            }
            return true;
        }

        /// <summary>
        /// Drops the items when out of box.
        /// </summary>
        private void DropItemsWhenOutOfBox()
        {
            // An outside release commits the line as it stands.
            if (_isDrawingLine)
            {
                EndDrawing(true, null);
            }

            // Dans le cas ou la souris est relâchée en dehors du bloc ladder, on valide l'élement temporaire sans
            // selection de toutes les cellules.S'il on relache a l'exterieur dans le cas d'un Silly Selection on y valide
            // l'element et on le sort de la boite ladder

            if (_rungManager != null && _rungManager.AttachedView != null && !_rungManager.AttachedView.MessageDialogBoxOpened && IsSelectionEnabled())
            {
                // Skipped while a message dialog is open or outside selection mode; placement
                // elements are handled by the leave logic instead.
                DoDrop();
            }
        }

        /// <summary>
        /// Updates the cursor for the current tool.
        /// </summary>
        private void UpdateCursor()
        {
            // The pointer is read directly from Mouse, so this works without an event argument.
            Point position = Mouse.GetPosition(this);
            LadderCell cell = GetCell(position);

            // Off the grid the current cursor is left as it is.
            if (cell == null)
            {
                return;
            }

            // Only the Contact and DeleteLine tools set a cursor; other tools keep whatever
            // override is in place.
            switch (ProgramEditorContext.SelectedTool.ElementType)
            {
                case ProgramElementTypes.Contact:
                    Cursor penCursor = _penCursor;
                    // The shortcut-set variant is used only when it loaded; otherwise the default
                    // pen stays.
                    if (_ilLadderController.ShortcutSet == DefaultShortcutSets.MelsoftShortcutSet && (_penMitsubishiCursor != null))
                    {
                        penCursor = _penMitsubishiCursor;
                    }
                    else if (_ilLadderController.ShortcutSet == DefaultShortcutSets.SysmacShortcutSet && (_penOmronCursor != null))
                    {
                        penCursor = _penOmronCursor;
                    }

                    // If even the default pen failed to load, the override is left unchanged.
                    if (penCursor != null)
                    {
                        Mouse.OverrideCursor = penCursor;
                    }
                    break;
                case ProgramElementTypes.DeleteLine:
                    // Same selection rule for the eraser cursors.
                    Cursor eraserCursor = _eraserCursor;
                    if (_ilLadderController.ShortcutSet == DefaultShortcutSets.MelsoftShortcutSet && (_eraserMitsubishiCursor != null))
                    {
                        eraserCursor = _eraserMitsubishiCursor;
                    }
                    else if (_ilLadderController.ShortcutSet == DefaultShortcutSets.SysmacShortcutSet && (_eraserOmronCursor != null))
                    {
                        eraserCursor = _eraserOmronCursor;
                    }
                    if (eraserCursor != null)
                    {
                        Mouse.OverrideCursor = eraserCursor;
                    }
                    break;
            }
        }

        /// <summary>
        /// Determines whether the delete mode.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if is delete mode; otherwise, <c>false</c>.
        /// </returns>
        private bool IsDeleteMode()
        {
            // Delete mode needs program editing rights plus one of the two deletion tools; it and
            // IsSelectionEnabled never hold at the same time, since they require different tools.
            return (_soMachineBasicContext.ApplicationContext.CanEditProgram
                    && ((ProgramEditorContext.SelectedTool.ElementType == ProgramElementTypes.FreeDrawingMode) || (ProgramEditorContext.SelectedTool.ElementType == ProgramElementTypes.DeleteConnection)));
        }

        /// <summary>
        /// Determines whether the selection mode.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if is selection mode; otherwise, <c>false</c>.
        /// </returns>
        private bool IsSelectionEnabled()
        {
            // The Empty tool means selection and move mode.
            return ProgramEditorContext.SelectedTool.ElementType == ProgramElementTypes.Empty;
        }

        /// <summary>
        /// Determines whether the drag and drop mode.
        /// </summary>
        /// <param name="args">The event arguments.</param>
        /// <returns>
        /// 	<c>true</c> if is drag and drop mode; otherwise, <c>false</c>.
        /// </returns>
        private bool IsDragDropEnabled(EventArgs args)
        {
            // Edit rights are checked on the selected rung, or on the first rung when none is
            // selected.
            RungController selectedRung = _ilLadderController.SelectedRung
                        ?? _ilLadderController.Rungs.FirstOrDefault();

            // && binds tighter than ||: the result is false without program rights, or when the
            // chosen rung exists and is read-only; an empty rung list only depends on program
            // rights.
            if (!_soMachineBasicContext.ApplicationContext.CanEditProgram
                    || selectedRung != null && !selectedRung.CanEditRung)
            {
                return false;
            }

            // Placement and drawing tools enable dragging. The Empty tool enables it only when a
            // selection became floating. The two deletion tools and unlisted tools do not.
            switch (ProgramEditorContext.SelectedTool.ElementType)
            {
                case ProgramElementTypes.NormallyBitCoil:
                case ProgramElementTypes.Negated:
                case ProgramElementTypes.Reset:
                case ProgramElementTypes.Set:
                case ProgramElementTypes.Reverse:
                case ProgramElementTypes.InsertLadder:
                case ProgramElementTypes.PositiveTransition:
                case ProgramElementTypes.InverseTransition:
                case ProgramElementTypes.NormallyOpenBit:
                case ProgramElementTypes.NormallyClosedBit:
                case ProgramElementTypes.Add:
                case ProgramElementTypes.Diverge:
                case ProgramElementTypes.NoBranchingPoint:
                case ProgramElementTypes.Contact:
                case ProgramElementTypes.Subtract:
                case ProgramElementTypes.Multiply:
                case ProgramElementTypes.Divide:
                case ProgramElementTypes.LeftShift:
                case ProgramElementTypes.RightShift:
                case ProgramElementTypes.AndBit:
                case ProgramElementTypes.OrBit:
                case ProgramElementTypes.XorBit:
                case ProgramElementTypes.MonostableFlipFlop:
                case ProgramElementTypes.BooleanSetResetFlipFlop:
                case ProgramElementTypes.ResetPriorityFlipFlop:
                case ProgramElementTypes.SetPriorityFlipFlop:
                case ProgramElementTypes.AsynchronousTimer:
                case ProgramElementTypes.OnDelayTimer:
                case ProgramElementTypes.OffDelayTimer:
                case ProgramElementTypes.FilteredReceiveByteUART:
                case ProgramElementTypes.LastMessageReceivedByte:
                case ProgramElementTypes.TransmissionByteUART:
                case ProgramElementTypes.ModbusMasterRequest:
                case ProgramElementTypes.PulseActive:
                case ProgramElementTypes.PulseInactive:
                case ProgramElementTypes.ModbusSlaveReply:
                case ProgramElementTypes.ContinuousCounter:
                case ProgramElementTypes.HighSpeedCounter:
                case ProgramElementTypes.MotionControl:
                case ProgramElementTypes.EmptyElement:
                case ProgramElementTypes.CountUpDownCounter:
                case ProgramElementTypes.UpCounter:
                case ProgramElementTypes.DeleteLine:
                case ProgramElementTypes.HorizontalConnector:
                case ProgramElementTypes.DownCounter:
                case ProgramElementTypes.PositiveUpDownCounter:
                case ProgramElementTypes.ReceivePTPBytes:
                case ProgramElementTypes.TransmitPTPBytes:
                case ProgramElementTypes.ReadMotionAxisSelectedError:
                case ProgramElementTypes.ReadMotionAxisError:
                case ProgramElementTypes.WriteMotionAxisError:
                case ProgramElementTypes.ResetMotionAxisError:
                case ProgramElementTypes.ReadMotionAxisErrorID:
                case ProgramElementTypes.ReadMotionTaskStatus:
                case ProgramElementTypes.GetChannelMapping:
                case ProgramElementTypes.ReadMotionAxisExceededLimit:
                case ProgramElementTypes.ReadTaskError:
                case ProgramElementTypes.TransmitterMacroTask:
                case ProgramElementTypes.ReceiversMacroTask:
                case ProgramElementTypes.ReadPTODutyCycle:
                case ProgramElementTypes.SetSensitivityLevel:
                case ProgramElementTypes.GetSensitivityLevel:
                case ProgramElementTypes.SetCyclicTime:
                case ProgramElementTypes.GetCyclicTime:
                case ProgramElementTypes.AddDuration:
                case ProgramElementTypes.SubtractDuration:
                case ProgramElementTypes.MultiplyDuration:
                case ProgramElementTypes.DivideDuration:
                case ProgramElementTypes.ModuloReal:
                case ProgramElementTypes.ModuloRealDouble:
                case ProgramElementTypes.Exponent:
                case ProgramElementTypes.ExponentLong:
                case ProgramElementTypes.SquareRoot:
                case ProgramElementTypes.SquareRootDouble:
                case ProgramElementTypes.Sine:
                case ProgramElementTypes.SineDouble:
                case ProgramElementTypes.Cosine:
                case ProgramElementTypes.CosineDouble:
                case ProgramElementTypes.Tangent:
                case ProgramElementTypes.Transition:
                case ProgramElementTypes.TangentDouble:
                case ProgramElementTypes.ArctangentReal:
                case ProgramElementTypes.ArctangentRealDouble:
                case ProgramElementTypes.ArctangentCouple:
                    // Every tool listed above enables drag and drop without side effects.
                    return true;
                case ProgramElementTypes.Empty:
                    // Floating references are cleared on each call and rebuilt below, so they
                    // always mirror the current selection.
                    _floatingElements = null;
                    _floatingElement = null;
                    // Stays false when dragging is not armed or the event is not a left-button
                    // mouse move.
                    bool floatingCreation = false;
                    // Armed only by a plain click in BeginSelectionOrDeletion or by a move between
                    // rungs in EnterLadderPanel.
                    if (_canDragSelectedItem)
                    {
                        bool addingFloatingElement = false;
                        // Mouse events allows item dragging, Drag events are not authorized
                        bool allowDrag = true;
                        // Drag events never move selected items; only mouse moves with the left
                        // button pressed do.
                        DragEventArgs dragEventArgs = args as DragEventArgs;
                        if (dragEventArgs != null)
                        {
                            allowDrag = false;
                        }
                        MouseEventArgs mouseEventArgs = args as MouseEventArgs;
                        if (mouseEventArgs != null)
                        {
                            // A mouse move without the left button pressed does not drag.
                            allowDrag = mouseEventArgs.LeftButton == MouseButtonState.Pressed;
                        }
                        if (allowDrag)
                        {
                            // Manage single item drag
                            if (_rungManager.SelectedElements.Count() == 1)
                            {
                                // A single selected element becomes the floating element.
                                _floatingElement = _rungManager.SelectedElements.First();
                                // addingFloatingElement is set only on the first turn into
                                // floating, so the baseline below is taken once per drag.
                                if (_floatingElement.IsFloating == false)
                                {
                                    _floatingElement.IsFloating = true;
                                    addingFloatingElement = true;
                                }

                                // Only the Left and Top links travel with the element:
                                // Left|Right|Top keeps Left|Top, which MoveFloatingElement
                                // restores at each step.
                                _movedConnection = _floatingElement.Connections & (Connections.Left | Connections.Top);
                                floatingCreation = true;
                            }

                            // Manage multi-item drag
                            if (_rungManager.SelectedElements.Count() > 1)
                            {
                                // With several elements the selection list is copied, so later
                                // selection changes do not alter the moving group.
                                _floatingElements = _rungManager.SelectedElements.ToList();
                                foreach (LadderElementViewModel floatingElement in _floatingElements)
                                {
                                    if (!floatingElement.IsFloating)
                                    {
                                        floatingElement.IsFloating = true;
                                        addingFloatingElement = true;
                                    }
                                }
                                floatingCreation = true;
                            }
                        }

                        // When elements first become floating, every element's connections are
                        // stored and its entity cloned, keeping the rung's state from before the
                        // move.
                        if (addingFloatingElement)
                        {
                            // A new list each time, so the clones describe the state at the start
                            // of this drag.
                            _cloneLadderEntities = new List<LadderEntity>();
                            foreach (LadderElementViewModel ladderElement in _rungManager.LadderElements)
                            {
                                ladderElement.StoreInitialConnection();
                                // Each clone is built from the entity and keeps its Id.
                                _cloneLadderEntities.Add(new LadderEntity(ladderElement.Entity, ladderElement.Entity.Id));
                            }
                        }
                    }
                    // True only when a floating element or group was set up for this event.
                    return floatingCreation;

                case ProgramElementTypes.DeleteConnection:
                case ProgramElementTypes.FreeDrawingMode:
                    // Delete tools work on press and release only, never by dragging.
                    return false;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Move the floating element to its new position.
        /// </summary>
        /// <param name="cell">The cell the element is moved towards.</param>
        private void MoveFloatingElement(LadderCell cell)
        {
            // When in Move mode

            switch (ProgramEditorContext.SelectedTool.ElementType)
            {
                // Connections are reset for the tool before each move step, so links from the
                // previous position do not travel with the element.
                case ProgramElementTypes.Empty:
                    // Restore connection
                    _floatingElement.Connections = _movedConnection;
                    break;
                case ProgramElementTypes.EmptyElement:
                    // EmptyElement shows only a Top link.
                    _floatingElement.Connections = Connections.Top;
                    break;
                case ProgramElementTypes.HorizontalConnector:
                    // A horizontal connector keeps only its Left link.
                    _floatingElement.Connections = Connections.Left;
                    break;
                default:
                    // Other elements get Left, plus Top when branching is enabled and the element
                    // is branch-compatible and not final, matching the creation rule in
                    // DragFloatingElement.
                    _floatingElement.Connections = Connections.Left;
                    // Uses the element's own type rather than the tool.
                    if (_ilLadderController.IsBranchingEnabled() && ProgramElementTypeHelper.IsBranchCompatible(_floatingElement.ElementType) && !_floatingElement.IsFinal)
                    {
                        _floatingElement.Connections |= Connections.Top;
                    }
                    break;
            }

            // The true argument is passed with every move step from this class.
            _rungManager.MoveElement(_floatingElement, cell, true);
            // Marks the gesture as a drag so the release does not toggle selection.
            _isDragging = true;
        }

        /// <summary>
        /// Remove the floating element if any.
        /// </summary>
        /// <returns>True if the item was removed.</returns>
        private bool RemoveFloatingElement()
        {
            // Adding element to rung without mouse button released
            if (!IsSelectionEnabled())
            {
                // On LadderPanel leave we remove the ELement
                Mouse.OverrideCursor = null;
                // Only placement tools remove floating elements; the tracked element, the tracked
                // group and any other floating element are removed.
                if (_floatingElement != null)
                {
                    _rungManager.RemoveElement(_floatingElement);
                }
                if (_floatingElements != null)
                {
                    foreach (LadderElementViewModel floatingElement in _floatingElements)
                    {
                        _rungManager.RemoveElement(floatingElement);
                    }
                }
                // When leaving a rung we have to clear all edited rung in the meantime (Elements and branches)
                foreach (LadderElementViewModel item in _rungManager.LadderElements.Where(e => e.IsFloating).ToList())
                {
                    // The ToList snapshot lets RemoveElement change the collection during the
                    // loop.
                    _rungManager.RemoveElement(item);
                }
                // True means removal ran, even when there was nothing to remove.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reset values used during drag and line drawing
        /// </summary>
        private void ResetFields()
        {
            // Called at the end of each drag and by CancelDragging; drawing state is not touched.
            _isDragging = false;
            _canDragSelectedItem = false;
            _horizontalOffsetClick = 0;
            _verticalOffsetClick = 0;
            // NaN disables the movement threshold in DragElement until the next press records a
            // position.
            _clickedPosition = new Point(double.NaN, double.NaN);
            _absoluteClickedPosition = new Point(double.NaN, double.NaN);
            _movedConnection = Connections.None;

            // The rung validates its branching item before the floating flags are cleared.
            _rungManager.ValidateBranchingItem();

            // Reset the modified item.
            if (_modifiedItem != null)
            {
                _modifiedItem.VirtualConnections = Connections.None;
                _modifiedItem = null;
            }

            // Elements stop floating but the references stay, so EnterLadderPanel and
            // MoveLadderPanel still see a tracked element until IsDragDropEnabled clears them.
            if (_floatingElement != null && _floatingElement.IsFloating)
            {
                _floatingElement.IsFloating = false;
            }
            if (_floatingElements != null)
            {
                foreach (LadderElementViewModel floatingElement in _floatingElements.Where(e => e.IsFloating).ToList())
                {
                    floatingElement.IsFloating = false;
                }
            }
            // Clearing the override first lets UpdateCursor apply the tool cursor when the pointer
            // is on the grid.
            Mouse.OverrideCursor = null;
            UpdateCursor();
        }

        /// <summary>
        /// Determines whether Ladder rung is selected
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if is Ladder rung is selected; otherwise, <c>false</c>.
        /// </returns>
        private bool IsRungSelected()
        {
            // False when no ladder controller is resolved.
            return _ilLadderController != null && _ilLadderController.SelectedRung == _rungManager;
        }

        /// <summary>
        /// Draws the grid lines.
        /// </summary>
        private void DrawGridLines()
        {
            // Builds the background as a tiled cell pattern over the full ladder area, 255 rows
            // high whatever the current panel height.
            Rect viewport;
            // Without a controller, the default column count from LadderSettings is used.
            if (_ilLadderController == null)
            {
                viewport = new Rect(0, 0, LadderSettings.CellWidth * LadderSettings.ColumnCount, LadderSettings.CellHeight * 255);
            }
            else
            {
                viewport = new Rect(0, 0, LadderSettings.CellWidth * _ilLadderController.ColumnCount, LadderSettings.CellHeight * 255);

            }

            // The brush and pen are rebuilt on each call; the previous background is replaced.
            Brush brush = Brushes.Black;
            Rect cellRect = new Rect(0, 0, LadderSettings.CellWidth, LadderSettings.CellHeight);

            // A solid pen is the default when the style is neither Dash nor Dot.
            Pen pen = new Pen(brush, LadderSettings.GridThickness);
       
            // Each tile draws only its right and bottom edges, so every inner border is drawn once
            // and the grid has no line along its top and left edges.
            GeometryCollection geometryCollection = new GeometryCollection
            {
                // Will only draw right and bottom side of cell 
                new LineGeometry(cellRect.BottomLeft, cellRect.BottomRight),
                new LineGeometry(cellRect.TopRight, cellRect.BottomRight),
            };

            // The style changes only the pen and geometry; the tiling stays the same.
            switch (LadderSettings.GridLinesStyle)
            {
                case GridLinesStyle.Dash:
                    // WPF measures dash lengths in multiples of the pen thickness: equal dash and
                    // gap of DashSize, starting half a dash in.
                    pen.DashStyle = new DashStyle(new List<double> { LadderSettings.DashSize, LadderSettings.DashSize }, LadderSettings.DashSize / 2);
                    break;
                case GridLinesStyle.Dot:
                    // Dot style replaces the lines with four small circles whose stroke thickness
                    // equals their radius.
                    pen = new Pen(brush, LadderSettings.DotRadius);

                    // The right and bottom dots are inset by one radius so they stay inside the
                    // tile.
                    geometryCollection = new GeometryCollection
                        {
                            new EllipseGeometry(new Point(0,0),LadderSettings.DotRadius,LadderSettings.DotRadius), //Top Left
                            new EllipseGeometry(new Point(LadderSettings.CellWidth - LadderSettings.DotRadius, 0),LadderSettings.DotRadius,LadderSettings.DotRadius),  //  Top Right
                            new EllipseGeometry(new Point(0,LadderSettings.CellHeight - LadderSettings.DotRadius),LadderSettings.DotRadius,LadderSettings.DotRadius), //Bottom Left
                            new EllipseGeometry(new Point(LadderSettings.CellWidth - LadderSettings.DotRadius, LadderSettings.CellHeight - LadderSettings.DotRadius),LadderSettings.DotRadius,LadderSettings.DotRadius), //Bottom Right
                        };
                    break;
            }

            // One tile per cell in absolute units. The outer brush fills a rectangle the size of
            // the viewport without stretching, anchored top-left, so tiles line up with cell
            // coordinates regardless of the panel size.
            var drawingBrushForeground = new DrawingBrush
            {
                Stretch = Stretch.Uniform,
                TileMode = TileMode.Tile,
                Viewport = cellRect,
                ViewportUnits = BrushMappingMode.Absolute,
                Drawing = new GeometryDrawing
                {
                    Pen = pen,
                    Geometry = new GeometryGroup
                    {
                        Children = geometryCollection,
                    }
                }
            };

            // create drawing brush
            DrawingBrush drawingBrush = new DrawingBrush
            {
                Stretch = Stretch.None,
                AlignmentX = AlignmentX.Left,
                AlignmentY = AlignmentY.Top,
                Transform = new TranslateTransform(viewport.Left, viewport.Top),
                Drawing = new GeometryDrawing
                {
                    Geometry = new RectangleGeometry(new Rect(viewport.Size)),
                    Brush = drawingBrushForeground,
                }

            };

            // The panel background carries the grid, so child elements are drawn over it.
            this.Background = drawingBrush;
        }

        /// <summary>
        /// Manage Entering Ladder Panel Part when performing drag operation
        /// </summary>
        /// <param name="args">The event arguments.</param>
        private void EnterLadderPanel(EventArgs args)
        {
            // Entry is ignored while a context menu or the ladder toolbar menu is open, or while
            // the last dropped element is being edited (EditionIndex other than -1).
            if ((_rungManager.AttachedView == null) || _rungManager.AttachedView.IsContextMenuOpen || (_programWorkspaceController as ProgramWorkspacePresenter).LadderToolbarMenuOpened || ((_lastDroppedElement != null) && (_lastDroppedElement.EditionIndex != -1)))
            {
                return;
            }

            // Everything done on entry is temporary hover state, bracketed by StackDeactivation
            // and UnStackDeactivation.
            _dirtyService.StackDeactivation();

            // Drag-and-drop entry creates the floating function block only once per drag, while no
            // floating element exists.
            DragEventArgs dragEvenArgs = args as DragEventArgs;
            // Manage Movement when performing a FB Dragdrop Move
            if (dragEvenArgs != null && _dragAndDropService.IsDraggingFunctionBlock && _floatingElement == null)
            {
                // Creates the floating element from the dragged object and selects this rung.
                UpdateFunctionBlockFloatingElement(dragEvenArgs);
            }

            // Any mouse entry may continue a drag.
            MouseEventArgs mouseEventArgs = args as MouseEventArgs;

            // Check if user is performing an drag floating element operation
            if ((_dragAndDropService.IsDraggingFunctionBlock && dragEvenArgs != null) || mouseEventArgs != null)
            {
                // Stays true unless a cross-rung move is refused below.
                bool moveAllowed = true;
                // Mouse entry while another rung is selected may move that rung's single floating
                // element into this rung.
                if (_ilLadderController.SelectedRung != _rungManager && mouseEventArgs != null && _ilLadderController.SelectedRung != null)
                {
                    // Exactly one floating selected element is required; zero or several leave the
                    // other rung as it is.
                    if (_ilLadderController.SelectedRung.SelectedElements.Count(e => e.IsFloating) == 1)
                    {
                        // We will check for special case where user as selected 1 element and performs drag out of the box
                        // Conjunction of Overdrive of selected rung due to mouseMove and Enter firing
                        RungController newRung = _ilLadderController == null ? null : _ilLadderController.SelectedRung;
                        // newRung is the other rung selected at this moment.
                        if (newRung == null || newRung.Entity.Id != _rungManager.Entity.Id)
                        {
                            // Transitions never move between rungs.
                            LadderElementViewModel movedElement = _ilLadderController.SelectedRung.SelectedElements.FirstOrDefault(e => e.IsFloating);
                            // Check that element is not a transition
                            if (movedElement != null && movedElement.ElementType != ProgramElementTypes.Transition)
                            {
                                // Check if drag drop is allow, when hmi is connected, the source rungs must both be in our out the hmi (both Read or Write Only)
                                moveAllowed = !SoMachineBasicContext.Instance.ApplicationContext.IsConnected || (_rungManager.Entity.Id == newRung.Entity.Id);
                                // Check if current rung is not read only
                                moveAllowed &= _rungManager.CanEditRung;
                                // Check if floating element is not final or (if final) there is no other final element in updated rung
                                moveAllowed &= !movedElement.IsFinal || !_rungManager.LadderElements.Any(e => e.IsReadOnlyItem);
                                // Inside this branch the two rung ids differ, so the move is
                                // refused whenever the application context reports a connection.
                                // It is also refused for a read-only rung, and for a final element
                                // when this rung already has a read-only item.
                                if (moveAllowed)
                                {
                                    // This rung is selected before the element is transferred into
                                    // it.
                                    _ilLadderController.SelectedRung = _rungManager;

                                    // Move element between rung
                                    _floatingElement = _rungManager.MoveLadderElementBetweenRung(newRung, movedElement);
                                    // The transferred element arrives floating and selected, and
                                    // dragging is armed so the next steps move it within this
                                    // rung.
                                    _floatingElement.IsFloating = true;
                                    _floatingElement.IsSelected = true;
                                    _ilLadderController.UpdateLadderSelection(_floatingElement, true);
                                    _canDragSelectedItem = true;
                                }
                            }
                        }
                    }
                }

                // A refused cross-rung move also skips the drag step.
                if (moveAllowed)
                {
                    DragElement(args);
                }
            }

            // Balances the StackDeactivation at the start of the method.
            _dirtyService.UnStackDeactivation();
        }

        /// <summary>
        /// Manage Mouse behaviour for drag operation
        /// </summary>
        /// <param name="args">The event arguments.</param>
        private void MoveLadderPanel(EventArgs args)
        {
            // Moves are ignored while a context menu is open or the last dropped element is being
            // edited.
            if ((_rungManager.AttachedView != null) && (_rungManager.AttachedView.IsContextMenuOpen))
            {
                return;
            }
            if ((_lastDroppedElement != null) && (_lastDroppedElement.EditionIndex != -1))
            {
                return;
            }

            // Defaults apply when the arguments are neither mouse nor drag events.
            Point absolutePosition = default(Point);
            Point position = default(Point);
            LadderElementViewModel itemDropped = null;

            // Get the position of the mouse cursor.
            MouseEventArgs mouseEvenArgs = args as MouseEventArgs;
            // For mouse moves the item under the pointer is looked up to compare with the last
            // dropped element.
            if (mouseEvenArgs != null)
            {
                absolutePosition = mouseEvenArgs.GetPosition(Application.Current.MainWindow);
                position = mouseEvenArgs.GetPosition(this);
                LadderCell cell = GetCell(position);
                if (cell != null)
                {
                    // Null when the pointer is over an empty cell.
                    itemDropped = _rungManager.LadderElements.GetItemFromCell(cell.Row, cell.Column);
                }
            }

            // Drag moves are handled only while a function block is being dragged.
            DragEventArgs dragEventArgs = args as DragEventArgs;
            // A floating function block is created on the first drag-over if entry did not create
            // it.
            if (dragEventArgs != null && _dragAndDropService.IsDraggingFunctionBlock)
            {
                if (_floatingElement == null)
                {
                    UpdateFunctionBlockFloatingElement(dragEventArgs);
                }
                absolutePosition = dragEventArgs.GetPosition(Application.Current.MainWindow);
                position = dragEventArgs.GetPosition(this);
            }

            // If we managed a drag movement we proceed here
            if ((mouseEvenArgs != null) || (_dragAndDropService.IsDraggingFunctionBlock && (dragEventArgs != null)))
            {
                // Repeated events at the same window position are dropped; _relativePosition holds
                // the last processed position relative to the main window.
                if ((_relativePosition.X == absolutePosition.X) && (_relativePosition.Y == absolutePosition.Y))
                {
                    return;
                }
                // Stored before the checks below, so a skipped event still counts as processed.
                _relativePosition = absolutePosition;

                // With a last dropped element, only mouse moves onto a different item are
                // processed, so hovering the element just placed does not trigger another
                // placement. Without one, any change of the panel-relative position is processed.
                if ((mouseEvenArgs != null && (_lastDroppedElement != null && itemDropped != _lastDroppedElement)) || ((_lastDroppedElement == null) && (position.X != _previousMousePosition.X || position.Y != _previousMousePosition.Y)))
                {
                    // The drag step is temporary state, bracketed by StackDeactivation and
                    // UnStackDeactivation.
                    _dirtyService.StackDeactivation();
                    _previousMousePosition = position;
                    DragElement(args);
                    _dirtyService.UnStackDeactivation();
                }
            }
        }

        /// <summary>
        /// Manage Leaving ladder panel during drag operation
        /// </summary>
        /// <param name="args">The event arguments.</param>
        private void LeaveLadderPanel(EventArgs args)
        {
            // Removals on leave are temporary-state cleanup, bracketed by StackDeactivation and
            // UnStackDeactivation.
            _dirtyService.StackDeactivation();

            MouseEventArgs mouseEventArgs = args as MouseEventArgs;
            DragEventArgs dragEventArgs = args as DragEventArgs;

            // Mouse leaves and function-block drag leaves are handled; other drag leaves only get
            // the final tool reset check.
            if ((mouseEventArgs != null) || (_dragAndDropService.IsDraggingFunctionBlock && dragEventArgs != null))
            {

                // Nothing is removed while a message dialog is open, since the pointer may have
                // left only to reach the dialog.
                if (_rungManager != null && _rungManager.AttachedView != null && !_rungManager.AttachedView.MessageDialogBoxOpened)
                {
                    // Only placement elements are removed; in selection mode the moved elements
                    // stay.
                    bool removed = RemoveFloatingElement();

                    // Reset floating elements when the parent rung is unselected
                    if (removed)
                    {
                        _floatingElement = null;
                        _floatingElements = null;
                        // The branch preview belonged to the removed element.
                        _rungManager.RemoveBranch();
                    }
                }
            }
            // A function-block drag leaving the panel switches back to selection mode.
            if (dragEventArgs != null && _dragAndDropService.IsDraggingFunctionBlock)
            {
                // Setting the tool to Empty means selection mode.
                _ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.Empty);
            }

            _dirtyService.UnStackDeactivation();
        }

        /// <summary>
        /// Manage Left button drop for Ladder Panel either on function block drag or line drawing
        /// </summary>
        /// <param name="args">The event arguments.</param>
        private void DropLadderPanel(EventArgs args)
        {
            // Drop Line Drawing
            LadderCell cell = null;
            // The release cell is computed only while a line is being drawn; otherwise EndDrawing
            // falls back to the selection.
            MouseButtonEventArgs mouseEventArgs = args as MouseButtonEventArgs;
            // Drag drops have no release cell for drawing.
            if (mouseEventArgs != null && _isDrawingLine)
            {
                Point position = mouseEventArgs.GetPosition(this);
                cell = GetCell(position);
            }

            // Order matters: EndSelectionOrDeletion needs the drag and drawing flags still set,
            // EndDrawing then clears the drawing state, and DoDrop finishes the moved or placed
            // elements.
            DragEventArgs dragEventArgs = args as DragEventArgs;
            // Drag Drop	
            if (mouseEventArgs != null || (_dragAndDropService.IsDraggingFunctionBlock && dragEventArgs != null))
            {
                // Manage mouse up event ASAP to avoid keeping drag elt.
                EndSelectionOrDeletion(args);

                // Manage Drop line mode
                EndDrawing(true, cell);

                // Manage drag drop mode
                DoDrop();
            }
            // Temp unselect selected operator tool after single use
            if (dragEventArgs != null && _dragAndDropService.IsDraggingFunctionBlock)
            {
                // A dropped function block tool is used once; the tool returns to selection mode
                // afterwards.
                _ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.Empty);
            }
        }

        /// <summary>
        /// Update _floatingElement whatever is the dragged FunctionBlock / Operator.
        /// </summary>
        /// <param name="args">DragEvents arguments.</param>
        private void UpdateFunctionBlockFloatingElement(DragEventArgs args)
        {
            // Without the drag service there is nothing to read the dragged object from.
            if (_dragAndDropService == null)
            {
                throw new NotImplementedException(DisplayModules.Resources.NonLocalizedExceptions.DragDropServiceNotInstancied);
            }

            // Set Ladder IsSelected property
            RungController newRung = _ilLadderController == null ? null : _ilLadderController.SelectedRung;
            // Dragging a block over this rung selects it first.
            if (newRung == null || newRung.Entity.Id != _rungManager.Entity.Id)
            {
                _ilLadderController.SelectedRung = _rungManager;
            }

            // A null dragged object leaves the tool and floating element unchanged.
            var dbObject = _dragAndDropService.BasePlcObject;
            if (dbObject != null)
            {
                // Only these two object kinds change the addresses used below; other objects use
                // their own Address.
                var udfb = dbObject as JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock.UserDefineFunctionBlock;
                var templateUdfb = dbObject as JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock.TemplateFunctionBlock;

                // A user-defined block's address is a percent sign before its POU name: "MyBlock"
                // becomes "%MyBlock".
                string address = udfb != null ? string.Format("%{0}", udfb.UserDefineFunctionPouName) : dbObject.Address;

                // Because block created in the tool box in the tree view have no uuid, we must set the IndexAndChannel informations which is the unique identifier
                _ilLadderController.SelectedTool = ServiceLocator.Current.GetInstance<Business.ProgramValidation.IInstructionValidatorManager>()
                                                        .LadderProgramElementFactory(Business.ProgramConversion.ILtoLadderConverter.GetFunctionBlockTypeFromDescriptor(address), address);

                // The target cell is taken from the drag position.
                Point position = args.GetPosition(this);
                LadderCell cell = GetCell(position);

                // Template blocks are dropped with their template address rather than their own
                // address.
                var addressForDrop = templateUdfb != null ? templateUdfb.TemplateAddress : dbObject.Address;

                // UpdateDraggedLadderElement places the dragged element in this rung at the given
                // cell.
                LadderElementViewModel dropped = UpdateDraggedLadderElement(addressForDrop, cell, _rungManager);

                // The dropped element is floating and selected until released.
                dropped.IsFloating = true;
                _floatingElement = dropped;
                _ilLadderController.UpdateLadderSelection(_floatingElement, true);
            }
        }

        /// <summary>
        /// Update ladder panel part
        /// </summary>
        private void UpdateLadderPanelWidth()
        {
            // Width is the column count times the cell width: 11 columns of 20 units give 220;
            // without a controller the LadderSettings column count is used.
            if (_ilLadderController == null)
            {
                Width = LadderSettings.ColumnCount * LadderSettings.CellWidth;
            }
            else
            {
                Width = _ilLadderController.ColumnCount * LadderSettings.CellWidth;
            }
        }

      
        /// <summary>
        /// Update the whole PLC
        /// </summary>
        /// <param name="allowDecrease">A boolean that indicates if we can decrease the PLC height.</param>
        private void UpdateLadderPanelHeight(bool allowDecrease)
        {
            // No rung means the height is left unchanged.
            if (_rungManager != null)
            {
                // The rung computes its height, given whether it may shrink and whether it is
                // selected; the panel then copies the result.
                _rungManager.UpdateRungHeight(allowDecrease, IsRungSelected());
                Height = _rungManager.LadderPanelHeight;
            }
        }

        private void SetLastColumnAdorner()
        {
            // The read-only last-column adorner is shown only on a selected rung that is a
            // transition rung or contains a PanelHmi element.
            if (_rungManager != null)
            {
                // Either condition is enough.
                if (_rungManager.IsTransitionRung ||
                    _rungManager.LadderElements.Any(elt => elt.ElementType == ProgramElementTypes.PanelHmi))
                {
                    // Unselected rungs never show the adorner.
                    if (_rungManager.IsLadderSelected)
                    {
                        // The layer is null when no adorner decorator is above the panel; nothing
                        // is shown then.
                        AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
                        if (layer != null)
                        {
                            // Removing before adding keeps the adorner from being added twice when
                            // this method is called repeatedly.
                            layer.Remove(_ladderReadOnlyColumnAdorner);
                            layer.Add(_ladderReadOnlyColumnAdorner);
                        }
                    }
                }
            }
        }

        private void ResetLastColumnAdorner()
        {
            // Safe to call when the adorner is absent or no layer exists.
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
            if (layer != null)
            {
                layer.Remove(_ladderReadOnlyColumnAdorner);
            }            
        }

        #endregion
    }
}
