/*
 * Base canvas for views that accept a function block dragged from the workspace. It turns raw WPF
 * drag events into a single enter, over, leave and drop sequence, guarded by a flag. Entering
 * starts a drop preview on the shared drag-and-drop service, and moving updates it with the
 * dragged ladder element, possibly scrolling the selected rung. Leaving ends the preview, and a
 * drop ends it and commits. Derived views follow each step through protected events and supply the
 * moved element by calling UpdateDraggedLadderElement. Every step is skipped while the service
 * reports a configuration drag.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Business.Controllers.ModuleProgramWorkspace;
    using Business.Controllers.ModuleProgramWorkspace.Ladder;
    using Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
    using Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
    using Business.Controllers.SystemSettings.Ladder;
    using Business.Services.DragAndDrop;
    using Microsoft.Practices.ServiceLocation;
    using ProgramEditor.Controls;

    public abstract class DropableFunctionBlockFromWorkspaceView : Canvas
    {
        #region fields

        private readonly IDragAndDropService _dragAndDropService;
        protected IProgramWorkspaceController _programWorkspaceController;
        /// <summary>
        /// True from a drag enter until the matching leave or drop. It decides whether a move
        /// counts as an enter or an over, and whether a drop commits.
        /// </summary>
        private bool _isOverControl;
        /// <summary>
        /// Element set by UpdateDraggedLadderElement and passed to the service on every over step;
        /// it stays null until a derived view sets it.
        /// </summary>
        private LadderElementViewModel _dragElementViewModel;

        #endregion fields

        #region events

        /// <summary>
        /// Each custom event is raised after the matching service call, so handlers see the preview
        /// already begun, updated or ended.
        /// </summary>
        protected event EventHandler<DragEventArgs> OnCustomDragEnter;

        protected event EventHandler<DragEventArgs> OnCustomDragOver;

        protected event EventHandler<DragEventArgs> OnCustomDragLeave;

        protected event EventHandler<DragEventArgs> OnCustomDrop;

        #endregion events

        #region constructor
        protected DropableFunctionBlockFromWorkspaceView()
        {
            // Both dependencies are resolved once from the service locator, so they must be
            // registered before any derived view is constructed.
            _dragAndDropService = ServiceLocator.Current.GetInstance<IDragAndDropService>();
            _programWorkspaceController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
        }
        #endregion constructor

        #region methods

        #region event

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);
            // A drop commits only after an enter has been seen. A drop in an edge band, where the
            // flag was cleared, does nothing here.
            if (!_dragAndDropService.IsDraggingConfiguration)
            {
                if (_isOverControl)
                {
                    // The preview is ended before the commit. The flag is cleared only after the
                    // event is raised, so handlers run while the view still counts as hovered.
                    _dragAndDropService.EndPreviewDropFunctionBlock();
                    _dragAndDropService.CommitDropFunctionBlock();
                    RaiseCustomDrop(e);
                    _isOverControl = false;
                }
            }
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            if (!_dragAndDropService.IsDraggingConfiguration)
            {
                Point mouse = e.GetPosition(this);

                // Because && binds tighter than ||, this tests four regions. The floor-of-absolute
                // checks hold for any numeric coordinate, so in effect it tests: X below 80,
                // within 80 of the right edge, above the top, or within 10 of the bottom. With
                // ActualWidth 400, X 350 counts as leaving, while X 200 with a mid-height Y counts
                // as inside.
                if (Math.Floor(Math.Abs(mouse.X)) >= 0 && mouse.X < 80 || Math.Truncate(mouse.X) <= ActualWidth && mouse.X > ActualWidth - 80
                    || Math.Floor(Math.Abs(mouse.Y)) >= 0 && mouse.Y < 0 || Math.Truncate(mouse.Y) <= ActualHeight && mouse.Y > ActualHeight - 10)
                {
                    ManageDragLeave(e);
                }
                else
                {
                    // The first move into the inner area acts as the enter and later moves act as
                    // overs. A move back inside after passing through a band enters again.
                    if (_isOverControl)
                    {
                        ManageDragOver(e);
                    }
                    else
                    {
                        ManageDragEnter(e);
                    }
                }
            }
        }

        protected override void OnDragLeave(DragEventArgs e)
        {
            base.OnDragLeave(e);
            if (!_dragAndDropService.IsDraggingConfiguration)
            {
                Point mouse = e.GetPosition(this);

                // Drag-over is not raised outside the canvas, so leaving it, above the top or past
                // an edge band too fast for a drag-over to land in it, is handled here.
                if (mouse.X < 0 || mouse.Y < 0 || mouse.X > ActualWidth || mouse.Y > ActualHeight)
                {
                    ManageDragLeave(e);
                }
            }
        }

        #endregion event

        private void ManageDragEnter(DragEventArgs e)
        {
            _isOverControl = true;
            _dragAndDropService.BeginPreviewDropFunctionBlock();
            RaiseCustomDragEnter(e);
        }

        private void ManageDragOver(DragEventArgs e)
        {
            Point mouse = e.GetPosition(this);

            var ladderController = _programWorkspaceController.SelectedPouController as IlLadderController;
            if (ladderController != null && ladderController.SelectedRung != null && ladderController.SelectedRung.AttachedView != null)
            {
                var rungControl = ladderController.SelectedRung.AttachedView as RungControl;
                // Scrolling is tried only when the rung has at least two more rows than the
                // dragged element is tall. For example, 5 rows with height 3 leaves 2, which is
                // allowed, but height 4 leaves 1, which is skipped.
                if (rungControl != null && _dragElementViewModel != null && rungControl.LadderRowsCount - _dragElementViewModel.Height > 1)
                {
                    LadderCell cell = GetCell(mouse);
                    if (cell != null)
                    {
                        int row = cell.Row;
                        // ChangeLadderCell is called with true on the first displayed row unless
                        // that row is 0. It is called with false on the last displayed row unless
                        // that row is the rung's final row, so it is only called while rows lie
                        // beyond that edge.
                        if (row == rungControl.InstructionViewportMonitor.FirstLadderCellDisplayed && row != 0)
                        {
                            rungControl.InstructionViewportMonitor.ChangeLadderCell(true, false);
                        }
                        else if (row == rungControl.InstructionViewportMonitor.LastLadderCellDisplayed && row != rungControl.LadderRowsCount - 1)
                        {
                            rungControl.InstructionViewportMonitor.ChangeLadderCell(false, false);
                        }
                    }
                }
            }

            // This runs on every over step, whether or not scrolling happened, and passes null
            // until a derived view has set the element.
            _dragAndDropService.DragOverFunctionBlock(_dragElementViewModel);
            RaiseCustomDragOver(e);
        }

        private void ManageDragLeave(DragEventArgs e)
        {
            // The flag makes leaving idempotent: repeated moves in a band, or a later OnDragLeave,
            // end the preview only once.
            if (_isOverControl)
            {
                _isOverControl = false;
                _dragAndDropService.EndPreviewDropFunctionBlock();
                RaiseCustomDragLeave(e);
            }
        }

        /// <summary>
        /// Each raise helper checks for subscribers first, because invoking an event with no
        /// handlers would throw a NullReferenceException.
        /// </summary>
        private void RaiseCustomDragEnter(DragEventArgs e)
        {
            if (OnCustomDragEnter != null)
            {
                OnCustomDragEnter(this, e);
            }
        }

        private void RaiseCustomDragOver(DragEventArgs e)
        {
            if (OnCustomDragOver != null)
            {
                OnCustomDragOver(this, e);
            }
        }

        private void RaiseCustomDragLeave(DragEventArgs e)
        {
            if (OnCustomDragLeave != null)
            {
                OnCustomDragLeave(this, e);
            }
        }

        private void RaiseCustomDrop(DragEventArgs e)
        {
            if (OnCustomDrop != null)
            {
                OnCustomDrop(this, e);
            }
        }

        /// <summary>
        /// Converts a canvas point into a ladder cell that holds the element to place, or returns
        /// null when no cell applies.
        /// </summary>
        public LadderCell GetCell(Point mousePosition)
        {
            if (double.IsNaN(mousePosition.X) || double.IsNaN(mousePosition.Y))
                return null;
            var ladderController = _programWorkspaceController.SelectedPouController as IlLadderController;

            if (ladderController == null)
                return null;
            // The integer casts truncate toward zero; with a cell width of 100, X 250 gives column
            // 2. Negative coordinates are rejected by the test below, not by this division.
            int col = (int)(mousePosition.X / LadderSettings.CellWidth);
            int row = (int)(mousePosition.Y / LadderSettings.CellHeight);

            // Only the column is bounded by the controller's column count; the row is checked only
            // against the canvas height.
            if (col >= ladderController.ColumnCount || mousePosition.X < 0 || mousePosition.Y < 0 || mousePosition.Y > ActualHeight || mousePosition.X > ActualWidth)
                return null;
            Entities.Program.ProgramElementTypes selectedToolElementType = ProgramEditorContext.SelectedTool.ElementType;
            // A pipe tool gets a fresh STRUCT_PIPE element, while any other tool places the
            // selected tool element.
            if (selectedToolElementType == Entities.Program.ProgramElementTypes.PIPE)
            {
                return new LadderCell
                    {
                        Row = row,
                        Column = col,
                        LadderProgramElement = new Entities.Program.Pou.IlLadder.LadderProgram.LadderProgramElement(Entities.Program.ProgramElementTypes.STRUCT_PIPE)
                    };
            }
            else
            {
                return new LadderCell
                    {
                        Row = row,
                        Column = col,
                        LadderProgramElement = ProgramEditorContext.SelectedTool
                    };
            }
        }

        protected LadderElementViewModel UpdateDraggedLadderElement(string address, LadderCell newCell, RungController rungController)
        {
            // Rebuilds the dragged element for the new cell through the rung controller. It stores
            // the element for later over steps and returns that same element to the caller.
            _dragElementViewModel = rungController.AddNewElementCustomDragDrop(address, newCell, true);

            return _dragElementViewModel;
        }

        #endregion methods
    }
}
