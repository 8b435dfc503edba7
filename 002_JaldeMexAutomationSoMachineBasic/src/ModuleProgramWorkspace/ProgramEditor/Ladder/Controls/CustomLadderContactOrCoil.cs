using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Timers;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    /// <summary>
    /// Shows a configuration overlay on hover, but only while the selected rung is synchronized.
    /// The overlay is hidden 50 ms after the pointer leaves both this control and the overlay.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class CustomLadderContactOrCoil : DropableConfigurationFromWorkspaceView
    {
        private LadderContactOrCoilViewModel _viewModel;
        private AdornerLayer _adornerLayer;
        private LadderContactOrCoilAdorner _adorner;
        private Timer _timer;

        static CustomLadderContactOrCoil()
        {
            // Makes WPF look up the default style keyed on this type, so the control's template
            // comes from the theme.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomLadderContactOrCoil), new FrameworkPropertyMetadata(typeof(CustomLadderContactOrCoil)));
        }

        /// <summary>
        /// Called when [apply template].
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _adornerLayer = AdornerLayer.GetAdornerLayer(this);
            _adorner = new LadderContactOrCoilAdorner(this);
            // The view model is read once, when the template is applied. OnDoubleClick uses this
            // captured value.
            _viewModel = DataContext as LadderContactOrCoilViewModel;
        }

        /// <summary>
        /// Called on UNSubscribes the handlers by overriding it in the custom control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/>.</param>
        protected override void OnUnloaded(object sender, RoutedEventArgs e)
        {
            base.OnUnloaded(sender, e);
            // This reverses OnLoaded: the presenter handler, the POU and rung handlers, the double
            // click handler and the timer.
            if (_presenter != null)
                _presenter.PropertyChanged -= OnPresenterPropertyChanged;
            UnsubscribeSelectedPouControllerHandlers(_presenter?.SelectedPouController);

            _adorner.ResetDataContext();

            MouseDoubleClick -= OnDoubleClick;
            _timer.Elapsed -= TimerOnElapsed;
            // The timer is nulled after disposal, so the null checks in StopTimer and StartTimer
            // make any later mouse event a no-op.
            _timer.Dispose();
            _timer = null;
        }
        
        #region Presenter handlers
        /// <summary>
        /// Called when [presenter property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnPresenterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ProgramWorkspacePresenter presenter = sender as ProgramWorkspacePresenter;
            if (presenter != null)
            {
                // "SelectedPouControllerChanging" arrives while the old controller is still
                // selected, so its handlers are detached here. "SelectedPouController" arrives
                // after the switch and attaches to the new one.
                if (e.PropertyName.Equals("SelectedPouControllerChanging"))
                {
                    UnsubscribeSelectedPouControllerHandlers(presenter.SelectedPouController);
                    return;

                }
                if (e.PropertyName.Equals("SelectedPouController"))
                {
                    SubscribeSelectedPouControllerHandlers(presenter.SelectedPouController);
                }
            }
        }
        #endregion

        #region Pou controller handlers
        /// <summary>
        /// Unsubscribes the selected pou handlers.
        /// </summary>
        private void UnsubscribeSelectedPouControllerHandlers(PouController pouController)
        {
            if (pouController != null)
            {
                pouController.PropertyChanged -= OnSelectedPouControllerPropertyChanged;
                var ilLadderController = pouController as IlLadderController;
                if (ilLadderController != null)
                {
                    // Rung handlers are detached together with the POU handlers, so the rung of a
                    // deselected POU no longer drives this control.
                    UnsubscribeRungControllerHandlers(ilLadderController.SelectedRung);
                }
                
            }
        }

        /// <summary>
        /// Subscribes the selected pou handlers.
        /// </summary>
        private void SubscribeSelectedPouControllerHandlers(PouController pouController)
        {
            if (pouController != null)
            {
                pouController.PropertyChanged += OnSelectedPouControllerPropertyChanged;
                var ilLadderController = pouController as IlLadderController;
                if (ilLadderController != null)
                {
                    SubscribeRungControllerHandlers(ilLadderController.SelectedRung);
                }
            }
        }

        /// <summary>
        /// Called when [selected program pou property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnSelectedPouControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IlLadderController pouController = sender as IlLadderController;
            if (pouController != null)
            {
                // Same order as for the POU: detach from the old rung on "SelectedRungChanging",
                // attach to the new one on "SelectedRung".
                if (e.PropertyName.Equals("SelectedRungChanging"))
                {
                    UnsubscribeRungControllerHandlers(pouController.SelectedRung);
                    return;
                }
                if (e.PropertyName.Equals("SelectedRung"))
                {
                    SubscribeRungControllerHandlers(pouController.SelectedRung);
                }
            }
        }

        /// <summary>
        /// Unsubscribes the rung controller handlers.
        /// </summary>
        private void UnsubscribeRungControllerHandlers(RungController rungController)
        {
            if (rungController != null)
            {
                rungController.PropertyChanged -= OnSelectedRungPropertyChanged;
                // This runs on detach. It removes the overlay and the mouse handlers, since the
                // rung is being left.
                RemoveHoverHandling();
            }
        }

        /// <summary>
        /// Subscribes the rung controller handlers.
        /// </summary>
        private void SubscribeRungControllerHandlers(RungController rungController)
        {
            if (rungController != null)
            {
                rungController.PropertyChanged += OnSelectedRungPropertyChanged;
                ManageSynchronization(rungController);
            }
        }

        /// <summary>
        /// Called when [contents property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnSelectedRungPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RungController rungController = sender as RungController;
            if (rungController != null && e.PropertyName.Equals("IsSynchronized"))
            {
                ManageSynchronization(rungController);
            }
        }
        #endregion

        /// <summary>
        /// Manages the synchronization.
        /// </summary>
        /// <param name="rungController">The RungController.</param>
        private void ManageSynchronization(RungController rungController)
        {
            // Handlers are always removed before the conditional add, so repeated calls never
            // attach them twice.
            RemoveHoverHandling();
            // Hover handling is attached only while the rung is synchronized. Otherwise hovering
            // shows nothing.
            if (rungController.IsSynchronized)
            {
                MouseEnter += OnMouseEnter;
                MouseLeave += OnMouseLeave;
                _adorner.MouseEnter += AdornerOnMouseEnter;
                _adorner.MouseLeave += AdornerOnMouseLeave;
            }
        }

        /// <summary>
        /// Removes the overlay, stops any pending hide and detaches the hover handlers, so no
        /// overlay survives a change of synchronization state or of rung. Removing a handler that
        /// is not attached has no effect.
        /// </summary>
        private void RemoveHoverHandling()
        {
            _adornerLayer.Remove(_adorner);
            StopTimer();
            MouseEnter -= OnMouseEnter;
            MouseLeave -= OnMouseLeave;
            _adorner.MouseEnter -= AdornerOnMouseEnter;
            _adorner.MouseLeave -= AdornerOnMouseLeave;
        }

        /// <summary>
        /// Called on subscribes the handlers by overriding it in the custom control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/>.</param>
        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            base.OnLoaded(sender, e);
            if (_presenter != null)
                _presenter.PropertyChanged += OnPresenterPropertyChanged;
            // Attaches to the POU that is already selected, because the presenter events only
            // report later changes.
            SubscribeSelectedPouControllerHandlers(_presenter?.SelectedPouController);

            MouseDoubleClick += OnDoubleClick;
            _adorner.SetDataContext();
            // A System.Timers.Timer created this way starts stopped. Its Elapsed event runs on a
            // thread-pool thread.
            _timer = new Timer(50);
            _timer.Elapsed += TimerOnElapsed;
        }

        /// <summary>
        /// Timers the on elapsed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="elapsedEventArgs">The <see cref="System.Timers.ElapsedEventArgs"/> instance containing the event data.</param>
        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // The adorner layer belongs to the UI thread, so removal is marshaled there.
            AsyncHelper.ExecuteActionInMainThread(() =>
            {
                _adornerLayer.Remove(_adorner);
                StopTimer();
            });
        }

        /// <summary>
        /// Also to be used for removing the adorner when mouse is over it.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="mouseEventArgs">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void AdornerOnMouseLeave(object sender, System.Windows.Input.MouseEventArgs mouseEventArgs)
        {
            // Leaving the overlay starts the 50 ms delay. Entering this control or the overlay
            // again stops it, so the pointer can move between the two without the overlay
            // vanishing.
            StartTimer();
        }

        /// <summary>
        /// Also to be used for removing the adorner when mouse is over it.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="mouseEventArgs">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void AdornerOnMouseEnter(object sender, System.Windows.Input.MouseEventArgs mouseEventArgs)
        {
            StopTimer();
        }

        /// <summary>
        /// Called when mouse leaves the UI element.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="mouseEventArgs">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void OnMouseLeave(object sender, System.Windows.Input.MouseEventArgs mouseEventArgs)
        {
            StartTimer();
        }

        /// <summary>
        /// Called when mouse enters the UI element.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="mouseEventArgs">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void OnMouseEnter(object sender, System.Windows.Input.MouseEventArgs mouseEventArgs)
        {
            AsyncHelper.ExecuteActionInMainThread(() =>
            {
                //Init the Usercontrol within the adorner.
                var adorners = _adornerLayer.GetAdorners(this);
                if (adorners != null)
                {
                    foreach (Adorner ad in adorners)
                    {
                        _adornerLayer.Remove(ad);
                    }
                }

                //I do this every time.
                _adorner.InitUserControl();
                _adornerLayer.Add(_adorner);
                // Cancels a hide that was started by a leave just before this enter.
                StopTimer();
            });
        }

        /// <summary>
        /// Stops the timer.
        /// </summary>
        private void StopTimer()
        {
            if (_timer != null)
            {
                _timer.Stop();
            }
        }

        /// <summary>
        /// Starts the timer.
        /// </summary>
        private void StartTimer()
        {
            if (_timer != null)
            {
                _timer.Start();
            }
        }

        /// <summary>
        /// Handles the double click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void OnDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Nothing happens if there is no view model or no base object.
            if (_viewModel != null && _viewModel.BaseObject != null)
            {
                // Does nothing unless the control sits inside a ModuleProgramWorkspaceView that
                // has a presenter.
                ModuleProgramWorkspaceView view = TreeHelper.FindVisualAncestor<ModuleProgramWorkspaceView>(this);
                if (view != null && view.Presenter != null)
                {
                    ProgramWorkspacePresenter workSpacePresenter = view.Presenter;
                    workSpacePresenter.ShowAddress(_viewModel.Descriptor, false);
                }
            }
        }
    }
}
