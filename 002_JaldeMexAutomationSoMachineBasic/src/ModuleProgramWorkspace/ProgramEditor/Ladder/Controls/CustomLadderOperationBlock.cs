/*
 * Shows a ladder operator block whose button adorner appears while the mouse is over it and the
 * editing state allows it, then disappears after a short delay once the mouse leaves.
 * OnApplyTemplate finds the adorner layer, creates the adorner and takes the view model from
 * DataContext. Loaded and Unloaded then attach and detach the mouse, view model and tool-change
 * handlers and create and dispose the delay timer. ManageAdorner decides whether the adorner is
 * shown. The timer and the tool-change handler only ever remove it. Every change to the adorner
 * layer is sent to the main thread, because the timer and the events can fire on other threads.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    /// <summary>
    /// Operation block which is displayed in a ladder rung
    /// </summary>
    public class CustomLadderOperationBlock : Control
    {
        #region Constructor

        /// <summary>
        /// Static constructor
        /// </summary>
        static CustomLadderOperationBlock()
        {
            // Points the default style lookup at this type, so the control takes its template from
            // the theme style keyed by CustomLadderOperationBlock.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomLadderOperationBlock), new FrameworkPropertyMetadata(typeof(CustomLadderOperationBlock)));
        }

        #endregion                

        #region Override methods

        /// <summary>
        /// Create the adorner and subscribe to the control events
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The adorner layer is taken once, when the template is applied; every later add and
            // remove works on this same layer.
            _adornerLayer = AdornerLayer.GetAdornerLayer(this);
            _adorner = new LadderOperatorOrComparatorAdorner(this);

            Loaded += OnLoaded;
            Unloaded += OnUnloaded;

            // This subscribes to the view model before Loaded runs, so OnLoaded removes each
            // handler before adding it again to avoid a double subscription.
            InitializeFromDataContext();
        }

        #endregion               

        #region Methods
        /// <summary>
        /// Any change of the selected editing tool hides the adorner; it appears again only through
        /// ManageAdorner, on the next mouse enter or watched property change.
        /// </summary>
        private void OnPouControllerSelectedToolChanged(object sender, EventArgs e)
        {
            AsyncHelper.ExecuteActionInMainThread(() =>
                {
                    _adornerLayer.Remove(_adorner);
                    return;
                }, true);
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // These three flags are the view model conditions checked by ManageAdorner, so a
            // change to any of them re-evaluates whether the adorner is shown.
            if (e.PropertyName == "IsFloating" || e.PropertyName == "IsSelected" || e.PropertyName == "IsOperationExpressionValid")
                ManageAdorner();
            else if (e.PropertyName == "MonitoredObjects")
            {
                // The old adorner is detached, cleared and removed before a new one is built, so
                // the mouse handlers below stay on the single adorner held in _adorner.
                _adorner.MouseEnter -= AdornerOnMouseEnter;
                _adorner.MouseLeave -= AdornerOnMouseLeave;
                _adorner.ResetDataContext();
                AsyncHelper.ExecuteActionInMainThread(() =>
                {
                    _adornerLayer.Remove(_adorner);
                    return;
                }, true);
                _adorner = new LadderOperatorOrComparatorAdorner(this);
                _adorner.SetDataContext();
                _adorner.MouseEnter += AdornerOnMouseEnter;
                _adorner.MouseLeave += AdornerOnMouseLeave;
            }
        }

        [SuppressMessage("ReSharper", "DelegateSubtraction")]
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (_viewModel != null)
            {
                _viewModel.ParentRung.PouController.SelectedToolChanged -= OnPouControllerSelectedToolChanged;
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }

            _adorner.ResetDataContext();
            _adorner.MouseEnter -= AdornerOnMouseEnter;
            _adorner.MouseLeave -= AdornerOnMouseLeave;

            MouseEnter -= OnMouseEnter;
            MouseLeave -= OnMouseLeave;

            // The timer is set to null after disposal; every timer handler checks for null, so a
            // late mouse or elapsed event after unloading does nothing.
            _timer.Elapsed -= TimerOnElapsed;
            _timer.Dispose();
            _timer = null;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
                _viewModel.ParentRung.PouController.SelectedToolChanged -= OnPouControllerSelectedToolChanged;
                _viewModel.ParentRung.PouController.SelectedToolChanged += OnPouControllerSelectedToolChanged;
            }

            MouseEnter += OnMouseEnter;
            MouseLeave += OnMouseLeave;
            _adorner.SetDataContext();

            _adorner.MouseEnter += AdornerOnMouseEnter;
            _adorner.MouseLeave += AdornerOnMouseLeave;

            // A 50 ms delay gives the pointer time to move from the block onto the adorner, whose
            // MouseEnter stops the timer before it hides the adorner.
            _timer = new Timer(50);
            _timer.Elapsed += TimerOnElapsed;
        }

        /// <summary>
        /// Initialize the control from the DataContext
        /// </summary>
        private void InitializeFromDataContext()
        {
            _viewModel = DataContext as LadderOperatorViewModel;

            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
                _viewModel.ParentRung.PouController.SelectedToolChanged += OnPouControllerSelectedToolChanged;
            }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a worker thread, so the removal and the stop are
        /// sent to the main thread; stopping keeps the auto-resetting timer from firing again every
        /// 50 ms.
        /// </summary>
        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            AsyncHelper.ExecuteActionInMainThread(() =>
                {
                    _adornerLayer.Remove(_adorner);
                    if(_timer != null)
                        _timer.Stop();
                    return;
                }, true);
        }

        private void AdornerOnMouseLeave(object sender, MouseEventArgs mouseEventArgs)
        {
            if (_timer != null)
                _timer.Start();
        }

        private void AdornerOnMouseEnter(object sender, MouseEventArgs mouseEventArgs)
        {
            if (_timer != null)
                _timer.Stop();
        }

        private void OnMouseLeave(object sender, MouseEventArgs mouseEventArgs)
        {
            if (_timer != null)
                _timer.Start();
        }

        private void OnMouseEnter(object sender, MouseEventArgs mouseEventArgs)
        {
            ManageAdorner();
        }

        /// <summary>
        /// Manage the operator adorner
        /// </summary>
        private void ManageAdorner()
        {
            AsyncHelper.ExecuteActionInMainThread(() =>
                {
                    // All adorners on this element are removed first, so a repeated call never
                    // stacks a second copy of the adorner.
                    var adorners = _adornerLayer.GetAdorners(this);

                    if (adorners != null)
                        foreach (var adorner in adorners)
                            _adornerLayer.Remove(adorner);

                    _adorner.InitUserControl();

                    // The adorner is added only when all five conditions hold: the pointer is over
                    // the block, no tool is selected (Empty), and the operator is not floating, is
                    // selected and has a valid expression.
                    if (IsMouseOver
                        && _viewModel.ParentRung.PouController.SelectedTool.ElementType == Entities.Program.ProgramElementTypes.Empty
                        && !_viewModel.IsFloating
                        && _viewModel.IsSelected
                        && _viewModel.IsOperationExpressionValid)
                        _adornerLayer.Add(_adorner);

                    // Stopping the timer cancels any pending delayed hide, so a hide that was
                    // scheduled earlier does not remove an adorner that has just been shown.
                    if (_timer != null)
                        _timer.Stop();

                    return;
                }, true);
        }

        #endregion        

        #region Properties

        /// <summary>
        /// Adorner used to show the buttons
        /// </summary>
        private LadderOperatorOrComparatorAdorner _adorner;

        /// <summary>
        /// AdornerLayer of the control
        /// </summary>
        private AdornerLayer _adornerLayer;

        /// <summary>
        /// Timer to avoid adorner to disappear immediately on mouse leave
        /// </summary>
        private Timer _timer;

        /// <summary>
        /// The viewmodel associated to the control
        /// </summary>
        private LadderOperatorViewModel _viewModel;

        #endregion
    }
}
