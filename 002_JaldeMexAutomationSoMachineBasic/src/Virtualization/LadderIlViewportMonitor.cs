/*
 * Tracks which part of one rung is visible in the viewport of its enclosing virtualizing grid, and
 * raises ViewportChangedFinal when that part changes. On Loaded it finds the ancestor
 * VirtualizingGrid and the rung's RungController, hooks the grid's VisualChanged and the rung
 * entity's PropertyChanged, and computes once; Unloaded unhooks both. ManageViewport finds the
 * selected IL/Ladder POU, either directly or through a selected Grafcet POU. It places the rung
 * vertically with ManageOffset, then stores either visible ladder cell indices (ladder view) or
 * visible start/end distances (other view). ChangeLadderCell scrolls by moving the grid's own
 * viewport monitor rather than this one.
 */
using System;
using System.ComponentModel;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using VisibleGridItem = JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization.VisibleGridItem;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Virtualization
{
    /// <summary>
    /// Monitors the visible part of a rung within the viewport of its virtualizing grid
    /// </summary>
    public class LadderIlViewportMonitor : ILadderIlViewportMonitor, IViewportMonitor
    {
        #region Public Events

        /// <summary>
        /// Occurs when the Viewport has changed but no further changes are expected
        /// </summary>
        public event EventHandler ViewportChangedFinal;

        /// <summary>
        /// Occurs when the Viewport has changed, but there is possibly more to come until further sync
        /// </summary>
        public event EventHandler ViewportChangedIntermediate;

        #endregion Public Event

        #region Pravate members

        #region ILadderIlViewportMonitor implementation

        /// <summary>
        /// Visible range inside the rung used when the ladder view is not selected: the distance
        /// from the rung top to the viewport start, and the visible end; both are reset to 0 while
        /// the ladder view is selected.
        /// </summary>
        private double _start;
        private double _end;
        /// <summary>
        /// Indices of the first and last visible ladder cells, updated only while the ladder view
        /// is selected and otherwise kept from the last ladder calculation.
        /// </summary>
        private int _firstLadderCellDisplayed;
        private int _lastLadderCellDisplayed;

        #endregion ILadderIlViewportMonitor implementation

        /// <summary>
        /// Set once in the constructor; the controller and the grid are only resolved when the rung
        /// is first loaded, so both stay null until then.
        /// </summary>
        private readonly RungControl _rung;
        private RungController _rungController;
        private VirtualizingGrid _virtualizingGrid;
        /// <summary>
        /// Resolved once at construction, so the workspace controller must already be registered
        /// with the service locator when a rung builds its monitor.
        /// </summary>
        private readonly IProgramWorkspaceController _programController;

        #endregion Members

        #region Public Properties

        #region ILadderIlViewportMonitor implementation

        /// <summary>
        /// Gets the Start Visible Cell position
        /// </summary>
        public double Start
        {
            get
            {
                return _start;
            }
        }

        /// <summary>
        /// Gets the  End Visible Cell position
        /// </summary>
        public double End
        {
            get
            {
                return _end;
            }
        }

        /// <summary>
        /// Gets the first visible Ladder cell
        /// </summary>
        public int FirstLadderCellDisplayed
        {
            get
            {
                return _firstLadderCellDisplayed;
            }
        }

        /// <summary>
        /// Gets the last visible Ladder cell
        /// </summary>
        public int LastLadderCellDisplayed
        {
            get
            {
                return _lastLadderCellDisplayed;
            }
        }

        #endregion ILadderIlViewportMonitor implementation

        #endregion Public Propertise

        #region Constructors
        /// <summary>
        /// Construction only hooks Loaded and Unloaded; all viewport values stay 0 until the rung
        /// is first loaded into the visual tree.
        /// </summary>
        public LadderIlViewportMonitor(RungControl rung)
        {
            _rung = rung;
            _programController = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            _rung.Loaded += RungOnLoaded;
            _rung.Unloaded += RungOnUnloaded;
        }

        #endregion Constructors

        /// <summary>
        /// Does nothing; the event bindings are removed when the rung is unloaded
        /// </summary>
        public void TerminateMonitoring()
        {
            
        }

        /// <summary>
        /// Ignored by this monitor
        /// </summary>
        /// <param name="startOffset">The start visible cell positon offset</param>
        public void SetStartOffset(double startOffset)
        { 
        }   
 
 
        /// <summary>
        /// Forces to change a visual offset
        /// </summary>
        /// <param name="up">Indicates the way to force</param>
        /// <param name="particularCell">Indicates that force just to one cell</param>
        public void ChangeLadderCell(bool up, bool particularCell = false)
        {
            // Half a cell height per call, negative when moving up, so the grid scrolls towards
            // the start.
            double offset = up
                ? -LadderSettings.CellHeight / 2
                : LadderSettings.CellHeight / 2;

            // A single-cell move adds a second half, giving one full cell height in total.
            if (particularCell)
            {
                offset += up
                    ? -LadderSettings.CellHeight / 2
                    : LadderSettings.CellHeight / 2;
            }

            // Moves the grid's own monitor, not this one (its SetStartOffset ignores the value);
            // the change is expected to come back through VisualChanged and trigger
            // ManageViewport.
            _virtualizingGrid.ViewportMonitor.SetStartOffset(_virtualizingGrid.ViewportMonitor.Start + offset);
        }

        /// <summary>
        /// Report when a visual change is completed
        /// </summary>
        private void ReportVisualChangedFinal()
        {
            // Skips raising when nothing is subscribed, so the event can be raised safely without
            // listeners.
            if (ViewportChangedFinal != null)
                ViewportChangedFinal(this, new EventArgs());
        }

        /// <summary>
        /// Manages the viewport
        /// </summary>
        private void ManageViewport()
        {
            // When the selected POU is a Grafcet, the IL/Ladder controller is the one selected
            // inside it; if neither resolves to an IlLadderController, nothing is recalculated.
            IlLadderController ilLadderController;

            var grafcetPou = _programController.SelectedPouController as GrafcetController;

            if (grafcetPou != null)
                ilLadderController = grafcetPou.SelectedPouController as IlLadderController;
            else
                ilLadderController = _programController.SelectedPouController as IlLadderController;

            if (_virtualizingGrid != null && ilLadderController != null)
            {
                // Only the visible item whose entity Id matches this rung is processed; if the
                // rung is not among the visible items, the stored values are left unchanged. Every
                // DataItem is cast to RungController, so grid items must be rung controllers.
                var items = _virtualizingGrid.GetVisibleItemParts();

                foreach (VisibleGridItem visibleItem in items)
                {
                    var ladderController = (RungController)visibleItem.DataItem;

                    if (_rungController != null && ladderController.Entity.Id.Equals(_rungController.Entity.Id))
                    {
                        // _rungController is also checked on the line above before its use there.
                        if (ilLadderController.Rungs == null ||
                            _rungController == null)
                            continue;
                        
                        // The offset places this rung's top inside the grid; the start position
                        // also skips the rung header, while the end position is the top plus the
                        // full rung height.
                        double offset = ManageOffset();
                        double rungStartPosition = (RungSettings.RungHeaderSize) + offset;
                        double rungEndPosition = offset + _rungController.RungHeight;

                        if (_rungController.IsLadderSelected)
                        {
                            // Entering the ladder view clears the start/end range and reports
                            // once, before the cell indices are computed.
                            if (_start != 0 || _end != 0)
                            {
                                _start = 0;
                                _end = 0;
                                ReportVisualChangedFinal();
                            }

                            var oldFirstLadderCellDisplayed = _firstLadderCellDisplayed;
                            var oldLastLadderCellDisplayed = _lastLadderCellDisplayed;

                            // Counts whole cells scrolled past the viewport start. Example:
                            // viewport Start 500, rung start 380, cell height 40 gives (500 - 380)
                            // / 40 = 3.
                            _firstLadderCellDisplayed = (rungStartPosition < _virtualizingGrid.ViewportMonitor.Start)
                                                            ? (int) ((_virtualizingGrid.ViewportMonitor.Start - rungStartPosition)
                                                              / LadderSettings.CellHeight)
                                                            : 0;
                            
                            // Counts cells cut off below the viewport and subtracts them from the
                            // rung's cell count. Example: rung height 400, cell height 40, rung
                            // end 900, viewport End 820 gives 10 - 80 / 40 = 8. If the rung ends
                            // inside the viewport, all ladder rows are counted.
                            _lastLadderCellDisplayed = (rungEndPosition > _virtualizingGrid.ViewportMonitor.End)
                                                           ? (int)(_rungController.RungHeight/LadderSettings.CellHeight
                                                                   - (rungEndPosition - _virtualizingGrid.ViewportMonitor.End) / LadderSettings.CellHeight)
                                                           : _rung.LadderRowsCount;

                            // Reports only when an index has moved, so one call can raise the
                            // event twice if the range was also just reset.
                            if (_firstLadderCellDisplayed != oldFirstLadderCellDisplayed ||
                                _lastLadderCellDisplayed != oldLastLadderCellDisplayed)
                            {
                                ReportVisualChangedFinal();
                            }
                        }
                        else
                        {
                            var oldStart = _start;
                            var oldEnd = _end;

                            // Start is how far the viewport start lies below the rung start (0 if
                            // the rung starts inside the viewport); end is the rung height minus
                            // the part hanging below the viewport end, or the height without the
                            // header when it all fits.
                            var start = (rungStartPosition < _virtualizingGrid.ViewportMonitor.Start)
                                ? _virtualizingGrid.ViewportMonitor.Start - rungStartPosition
                                : 0;
                            var end = (rungEndPosition > _virtualizingGrid.ViewportMonitor.End)
                                ? _rungController.RungHeight
                                  - (rungEndPosition - _virtualizingGrid.ViewportMonitor.End)
                                : (_rungController.RungHeight - RungSettings.RungHeaderSize);

                            if (start != oldStart || end != oldEnd)
                            {
                                // Negative values are stored as 0.
                                _start = (start < 0) ? 0 : start;
                                _end = (end < 0) ? 0 : end;
                                ReportVisualChangedFinal();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Determines the offset of a ladder program
        /// </summary>
        /// <returns>The summed height of the rungs preceding this rung</returns>
        private double ManageOffset()
        {
            // Sums the heights of the rungs that come before this one in the selected POU's rung
            // list. Example: rungs of height 120 and 80 before it give an offset of 200. If no
            // IL/Ladder POU is selected the result is 0.
            double offset = 0;
            IlLadderController pouIlLadder;

            var grafcetPou = _programController.SelectedPouController as GrafcetController;

            if (grafcetPou != null)
                pouIlLadder = grafcetPou.SelectedPouController as IlLadderController;
            else
                pouIlLadder = _programController.SelectedPouController as IlLadderController;
                
            if (pouIlLadder != null)
            {
                for (int i = 0; i < pouIlLadder.Rungs.Count; i++)
                {
                    // Stops at the first rung whose entity Id matches this rung, so only the rungs
                    // above it are added.
                    if (pouIlLadder.Rungs[i].Entity.Id.Equals(_rungController.Entity.Id))
                    {
                        break;
                    }
                    
                    offset += (pouIlLadder.Rungs[i] as RungController).RungHeight;                    
                }
            }

            return offset;
        }

        /// <summary>
        /// Occurs the rung is loaded, to get the virtualizing grid parent
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event</param>
        private void RungOnLoaded(object sender, RoutedEventArgs e)
        {
            // The grid is looked up once and cached; if no ancestor grid is found it stays null
            // and the lookup is tried again on the next load.
            if (_virtualizingGrid == null)
            {
                _virtualizingGrid = TreeHelper.FindVisualAncestor<VirtualizingGrid>(_rung);
            
            }

            if (_virtualizingGrid != null)
            {
                // Subscribed on every load and removed in RungOnUnloaded, so the monitor reacts to
                // grid changes only while the rung is in the visual tree.
                _virtualizingGrid.VisualChanged += VirtualizingGridOnVisualChanged;
            }

            if (_rungController == null)
            {
                // The controller comes from the rung's DataContext; a DataContext of another type
                // leaves it null, so no property changes are tracked.
                var rungController = _rung.DataContext as RungController;
                if (rungController != null)
                {
                    _rungController = rungController;
                }
            }

            if (_rungController != null)
            {
                _rungController.Entity.PropertyChanged += OnRungControllerOnPropertyChanged;
            }

            // Computes the visible range right away, since no grid or property change may follow
            // the load.
            ManageViewport();
        }

        /// <summary>
        /// Occurs when rung is unloaded, to remove the event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event</param>
        private void RungOnUnloaded(object sender, RoutedEventArgs e)
        {
            // Releases the grid and entity subscriptions taken in RungOnLoaded; the cached grid
            // and controller are kept for the next load.
            if (_virtualizingGrid != null)
            {
                _virtualizingGrid.VisualChanged -= VirtualizingGridOnVisualChanged;
            }

            if (_rungController != null)
            {
                _rungController.Entity.PropertyChanged -= OnRungControllerOnPropertyChanged;
            }
        }

        /// <summary>
        /// Occurs when the rung data model values has changed
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event</param>
        private void OnRungControllerOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of IsLadderSelected triggers a recalculation, because it switches
            // between cell indices and start/end distances.
            if (e.PropertyName.Equals("IsLadderSelected"))
            {
                ManageViewport();
            }
        }

        /// <summary>
        /// Occurs when the visual grid visual has changed
        /// </summary>
        private void VirtualizingGridOnVisualChanged(object sender, EventArgs e)
        {
            // Any visual change of the grid, such as scrolling, recalculates the visible part of
            // this rung.
            ManageViewport();
        }
    }
}
