/*
 * Lets a user drag an address out of a grid hosted in a workspace view, and shows drag feedback
 * while it moves. On Loaded the view finds its grid by name, hooks mouse and drag events, and
 * notes which kind of presenter is the grid's DataContext. A left press on an editable cell of the
 * drag column attaches a one-shot handler to that cell. When the cell's MouseDown arrives, that
 * handler takes the address from the presenter or the cell, asks the drag service to classify it,
 * and starts a copy drag. The shared DragAndDropIconManager adorner follows the pointer and is
 * stopped on a drop, a mouse-up or a mouse move.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop
{
    #region using directives

    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using Business.Services.DragAndDrop;
    using Business.Controllers.ModuleProgramWorkspace;
    using Symbols;
    using System.Windows.Input;
    using ModuleProgramWorkspace.Mapping;
    using Xceed.Wpf.DataGrid;
    using System.Windows.Media;
    using Common.CommonCore.DragAndDrop;
    using System.Linq;
    using Catalog.DisplayCatalog;
    using CustomerSoftware.Pace.CSGridControl;

    #endregion

    public abstract class DragableFromWorkspaceView : UserControl
    {
        /// <summary>
        /// Read only once, in OnLoaded, so turning it off after load does not unhook handlers that
        /// are already attached.
        /// </summary>
        public bool EnableDragDrop
        {
            get { return (bool)GetValue(EnableDragDropProperty); }
            set { SetValue(EnableDragDropProperty, value); }
        }

        /// <summary>
        /// Matched per press as a substring of the cell's FieldName, so the default "Address" also
        /// matches any field name that contains it.
        /// </summary>
        public string DragableColumn
        {
            get { return (string)GetValue(DragableColumnProperty); }
            set { SetValue(DragableColumnProperty, value); }
        }

        /// <summary>
        /// Looked up with FindName on load; the element found must be a GridControl, or the cast in
        /// OnLoaded throws.
        /// </summary>
        public string DataGridName
        {
            get { return (string)GetValue(DataGridNameProperty); }
            set { SetValue(DataGridNameProperty, value); }
        }

        public static readonly DependencyProperty EnableDragDropProperty = DependencyProperty
            .Register("EnableDragDrop", typeof(bool), typeof(DragableFromWorkspaceView), new UIPropertyMetadata(true));

        public static readonly DependencyProperty DragableColumnProperty = DependencyProperty
            .Register("DragableColumn", typeof(string), typeof(DragableFromWorkspaceView), new UIPropertyMetadata("Address"));

        public static readonly DependencyProperty DataGridNameProperty = DependencyProperty
            .Register("DataGridName", typeof(string), typeof(DragableFromWorkspaceView), new UIPropertyMetadata("dataGrid"));


        private GridControl _gridControl;
        private readonly IDragAndDropService _dragAndDropService;
        private ProgramWorkspaceController _programWorkspaceController;
        private SymbolListPresenter _symbolListPresenter;

        /// <summary>
        /// Outside the designer, resolves the drag service from the service locator and defers grid
        /// wiring to Loaded, when named children can be found. In design mode neither step runs, so
        /// the service field stays null.
        /// </summary>
        protected DragableFromWorkspaceView()
        {
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                _dragAndDropService = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<IDragAndDropService>();
                Loaded += OnLoaded;
            }

        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // The null check on _gridControl keeps the handlers from being attached twice when
            // Loaded fires again; if the lookup returns null, the next Loaded tries again.
            if (_gridControl == null && EnableDragDrop)
            {
                _gridControl = (GridControl)FindName(DataGridName);

                if (_gridControl != null)
                {
                    _gridControl.PreviewMouseDown += OnGridMouseDown;
                    PreviewDragOver += DragOverMethode;
                    MouseLeftButtonUp += ReleaseDrop;
                    MouseMove += ReleaseDrop;
                    Application.Current.MainWindow.Drop += MainWindowDrop;
                    // The presenter is read from the DataContext at load time only. A workspace
                    // presenter takes precedence over a symbol list presenter; with neither, both
                    // fields stay null and drags use the cell's own DataContext.
                    var programWorkspacePresenter = _gridControl.DataContext as ProgramWorkspacePresenter;
                    var symbolsPresenter = _gridControl.DataContext as SymbolListPresenter;

                    if (programWorkspacePresenter != null)
                    {
                        _programWorkspaceController = programWorkspacePresenter;
                    }
                    else if (symbolsPresenter != null)
                    {
                        _symbolListPresenter = symbolsPresenter;
                    }
                }
            }
        }



        /// <summary>
        /// Runs as a tunnelling preview, before the cell receives MouseDown, so the cell handler is
        /// armed in time for that same press.
        /// </summary>
        private void OnGridMouseDown(object sender, MouseButtonEventArgs e)
        {
            bool hitTestVisible = Mouse.DirectlyOver is DependencyObject;
            if (hitTestVisible)
            {
                if (e.ChangedButton == MouseButton.Left)
                {
                    // Walks up the visual tree from the clicked element to the enclosing DataCell;
                    // the walk stops at null or at a non-Visual element, which
                    // VisualTreeHelper.GetParent cannot take.
                    DependencyObject dependencyObject = (DependencyObject)e.OriginalSource;

                    while (dependencyObject != null && dependencyObject is DataCell == false && dependencyObject is Visual == true)
                        dependencyObject = VisualTreeHelper.GetParent(dependencyObject);

                    DataCell currentCell = dependencyObject as DataCell;
                    if (currentCell != null && !currentCell.ReadOnly)
                    {
                        if (currentCell.FieldName.Contains(DragableColumn))
                        {
                            // Removing first keeps at most one copy of the handler on the cell
                            // across repeated presses; handledEventsToo set to true lets it run
                            // even when the grid marks MouseDown handled.
                            currentCell.RemoveHandler(MouseDownEvent, new RoutedEventHandler(DataCellOnMouseDown));
                            currentCell.AddHandler(MouseDownEvent, new RoutedEventHandler(DataCellOnMouseDown), true);
                        }
                    }
                }

            }

        }

        /// <summary>
        /// One-shot: it detaches itself, then takes the address from the first available source, in
        /// order: the workspace presenter's selection, the symbol list's selection, or the cell's
        /// TemplateFunctionBlockViewModel.
        /// </summary>
        private void DataCellOnMouseDown(object sender, RoutedEventArgs e)
        {
            DataCell dataCell = sender as DataCell;
            if (dataCell != null)
            {

                dataCell.RemoveHandler(MouseDownEvent, new RoutedEventHandler(DataCellOnMouseDown));

                if (_programWorkspaceController != null)
                {
                    if (_programWorkspaceController.IsDragAllowed)
                    {
                        var dataObjectViewModel = _programWorkspaceController.SelectedDataObjectVm;

                        if (dataObjectViewModel != null && dataObjectViewModel.BaseObject != null)
                        {
                            // The service classifies the address; only a configuration or a
                            // function block starts a drag, and any other result leaves the press
                            // as a normal click.
                            _dragAndDropService.InitializeDragObject(dataObjectViewModel.BaseObject.Address);

                            if (_dragAndDropService.IsDraggingConfiguration || _dragAndDropService.IsDraggingFunctionBlock)
                            {
                                // DoDragDrop blocks until the drop completes or is cancelled; the
                                // payload wraps the address string and offers only Copy.
                                DragDrop.DoDragDrop(this, new DraggedObject<string>(dataObjectViewModel.BaseObject.Address), DragDropEffects.Copy);
                            }
                        }
                    }
                }
                else if (_symbolListPresenter != null)
                {
                    // The symbol list path also needs the list's workspace controller, because
                    // drag permission is read from it.
                    if (_symbolListPresenter.ProgramWorkspaceController != null && _symbolListPresenter.ProgramWorkspaceController.IsDragAllowed)
                    {
                        var symbolItemViewModel = _symbolListPresenter.SelectedSymbolItemViewModel;
                        if (symbolItemViewModel != null && symbolItemViewModel.BaseObject != null)
                        {
                            _dragAndDropService.InitializeDragObject(symbolItemViewModel.BaseObject.Address);

                            if (_dragAndDropService.IsDraggingConfiguration || _dragAndDropService.IsDraggingFunctionBlock)
                            {
                                DragDrop.DoDragDrop(this, new DraggedObject<string>(symbolItemViewModel.BaseObject.Address), DragDropEffects.Copy);
                            }
                        }
                    }
                }
                else
                {
                    var dataContext = dataCell.DataContext as Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunctionBlock.TemplateFunctionBlockViewModel;
                    if (dataContext != null)
                    {

                        _dragAndDropService.InitializeDragObject(dataContext.Address);

                        if (_dragAndDropService.IsDraggingConfiguration || _dragAndDropService.IsDraggingFunctionBlock)
                        {
                            DragDrop.DoDragDrop(this, new DraggedObject<string>(dataContext.Address), DragDropEffects.Copy);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Subscribed on the main window, so a drop anywhere in it clears the drag icon.
        /// </summary>
        protected static void MainWindowDrop(object sender, DragEventArgs e)
        {
            DragAndDropIconManager.Instance.StopDrag();
        }

        protected void ReleaseDrop(object sender, MouseEventArgs e)
        {
            DragAndDropIconManager.Instance.StopDrag();
        }

        /// <summary>
        /// Shows the shared adorner, moves it to the pointer position relative to the adorner
        /// container, then updates the layer so it repaints. Nothing happens until the icon manager
        /// has both an adorner and a layer.
        /// </summary>
        protected void DragOverMethode(object sender, DragEventArgs e)
        {
            if (DragAndDropIconManager.Instance.Adorner != null && DragAndDropIconManager.Instance.AdornerLayer != null && e != null)
            {
                DragAndDropIconManager.Instance.Adorner.Visibility = Visibility.Visible;
                DragAndDropIconManager.Instance.Adorner.UpdatePosition(e.GetPosition(DragAndDropIconManager.Instance.AdornerContainer));
                DragAndDropIconManager.Instance.AdornerLayer.Update(DragAndDropIconManager.Instance.Adorner.AdornedElement);
            }
        }

        /// <summary>
        /// Maps the service's drag state to a cursor: CannotDrag shows the No cursor, while CanDrag
        /// and InitialState keep the default drag cursors. Handled is set in every case, which
        /// GiveFeedback needs for a custom cursor to stay.
        /// </summary>
        protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            switch (_dragAndDropService.DragAndDropState)
            {
                case DragAndDropState.CanDrag:
                    e.UseDefaultCursors = true;

                    break;

                case DragAndDropState.CannotDrag:
                    e.UseDefaultCursors = false;
                    Mouse.SetCursor(Cursors.No);
                    break;

                case DragAndDropState.InitialState:
                    e.UseDefaultCursors = true;
                    break;
            }

            e.Handled = true;
        }
    }
}
