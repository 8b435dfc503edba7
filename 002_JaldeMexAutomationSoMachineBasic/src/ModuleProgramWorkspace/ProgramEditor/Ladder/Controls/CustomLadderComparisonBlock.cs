/*
 * Ladder comparison block control that shows an adorner over itself while the mouse is on it, its
 * view model is selected, valid and not floating, and no tool is chosen. The adorner layer and
 * adorner are taken when the template is applied. View model and tool-change subscriptions are
 * made there, made again on Loaded, and torn down on Unloaded along with a 50 ms timer. Leaving
 * the block or the adorner starts the timer, entering the adorner stops it, and when it fires the
 * adorner is removed. This gives the mouse time to move from the block onto the adorner.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
	public class CustomLadderComparisonBlock : Control
	{
		private LadderComparatorViewModel _viewModel;
		private AdornerLayer _adornerLayer;
		private LadderOperatorOrComparatorAdorner _adorner;
		private System.Timers.Timer _timer;

		static CustomLadderComparisonBlock()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomLadderComparisonBlock), new FrameworkPropertyMetadata(typeof(CustomLadderComparisonBlock)));
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// The layer is looked up from this control's visual tree, so adorner work needs the
			// template applied first. The adorner created here is reused until MonitoredObjects
			// changes.
			_adornerLayer = AdornerLayer.GetAdornerLayer(this);
			_adorner = new LadderOperatorOrComparatorAdorner(this);
			Loaded += OnLoaded;
			Unloaded += OnUnloaded;

			InitializeFromDataContext();
		}

		/// <summary>
		/// Subscribe to ViewModel property changed event
		/// </summary>
		private void InitializeFromDataContext()
		{
			_viewModel = DataContext as LadderComparatorViewModel;
			if (_viewModel != null)
			{
				_viewModel.PropertyChanged += OnViewModelPropertyChanged;
				// Reaches through ParentRung to its PouController, so a comparator view model is
				// expected to have both set.
				_viewModel.ParentRung.PouController.SelectedToolChanged += OnPouControllerSelectedToolChanged;
			}
		}

		/// <summary>
		/// Manage adorner when tool changed; remove it.
		/// </summary>
		private void OnPouControllerSelectedToolChanged(object sender, System.EventArgs e)
		{
			// Removes the adorner on any tool change; ManageAdorner shows it again only while the
			// selected tool type is None.
			Business.Helpers.AsyncHelper.ExecuteActionInMainThread(() => _adornerLayer.Remove(_adorner), true);
		}

		private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IsFloating" || e.PropertyName == "IsSelected" || e.PropertyName == "IsComparisonExpressionValid" )
			{
				ManageAdorner();
			}
			else if (e.PropertyName == "MonitoredObjects")
			{
				// The old adorner's mouse handlers are detached and its data context is reset
				// before it is dropped. The fresh adorner then gets the same handlers, so the
				// timer logic follows whichever adorner is current.
				_adorner.MouseEnter -= AdornerOnMouseEnter;
				_adorner.MouseLeave -= AdornerOnMouseLeave;
				_adorner.ResetDataContext();
				Business.Helpers.AsyncHelper.ExecuteActionInMainThread(() => _adornerLayer.Remove(_adorner), true);
				_adorner = new LadderOperatorOrComparatorAdorner(this);
				_adorner.SetDataContext();
				_adorner.MouseEnter += AdornerOnMouseEnter;
				_adorner.MouseLeave += AdornerOnMouseLeave;
			}
		}

		private void OnUnloaded(object sender, RoutedEventArgs e)
		{
			if (_viewModel != null)
			{
				_viewModel.ParentRung.PouController.SelectedToolChanged -= OnPouControllerSelectedToolChanged;
				_viewModel.PropertyChanged -= OnViewModelPropertyChanged;
			}
			// Mirrors OnLoaded by removing every handler added there. The timer is disposed and
			// set to null, which is why each timer use elsewhere checks for null.
			_adorner.ResetDataContext();
			_adorner.MouseEnter -= AdornerOnMouseEnter;
			_adorner.MouseLeave -= AdornerOnMouseLeave;
			MouseEnter -= OnMouseEnter;
			MouseLeave -= OnMouseLeave;
			_timer.Elapsed -= TimerOnElapsed;
			_timer.Dispose();
			_timer = null;
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			if (_viewModel != null)
			{
				// Remove before add, so the handler is attached once even though
				// InitializeFromDataContext already subscribed and Loaded can fire again after an
				// unload.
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
			// A new timer is built on each load because Unloaded disposes the previous one; 50 ms
			// is the delay before the adorner disappears after the mouse leaves.
			_timer = new System.Timers.Timer(50d);
			_timer.Elapsed += TimerOnElapsed;
		}

		/// <summary>
		/// Method called in order to hide the adorner after a certain amount of time
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="elapsedEventArgs"></param>
		private void TimerOnElapsed(object sender, System.Timers.ElapsedEventArgs elapsedEventArgs)
		{
			// System.Timers.Timer raises Elapsed on a thread-pool thread, so the removal is sent
			// to the UI thread. Stopping the timer there keeps it from firing again after the
			// adorner is gone.
			Business.Helpers.AsyncHelper.ExecuteActionInMainThread(() =>
			{
				_adornerLayer.Remove(_adorner);
				if (_timer != null) _timer.Stop();
			}, true);
		}

		/// <summary>
		/// Hide the adorner after a certain amount of time
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="mouseEventArgs"></param>
		private void AdornerOnMouseLeave(object sender, MouseEventArgs mouseEventArgs)
		{
			// Leaving the adorner starts the countdown. If the mouse reaches the adorner or the
			// block again first, the timer is stopped and the adorner stays.
			if(_timer != null)
				_timer.Start();
		}

		/// <summary>
		/// Remove timer for adorner
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="mouseEventArgs"></param>
		private void AdornerOnMouseEnter(object sender, MouseEventArgs mouseEventArgs)
		{
			if (_timer != null) 
				_timer.Stop();
		}

		/// <summary>
		/// Hide the adorner after a certain amount of time
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="mouseEventArgs"></param>
		private void OnMouseLeave(object sender, MouseEventArgs mouseEventArgs)
		{
			if(_timer != null)
				_timer.Start();
		}

		/// <summary>
		/// Reinitialize the adorner
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="mouseEventArgs"></param>
		private void OnMouseEnter(object sender, MouseEventArgs mouseEventArgs)
		{
			ManageAdorner();
		}

		/// <summary>
		/// Manage visibility of the adorner and its layout
		/// </summary>
		private void ManageAdorner()
		{
			Business.Helpers.AsyncHelper.ExecuteActionInMainThread(() =>
			{
				// Every adorner on this element is removed, not only the current one, so at most
				// one adorner remains after this pass.
				Adorner[] adorners = _adornerLayer.GetAdorners(this);
				if (adorners != null)
				{
					foreach (Adorner adorner in adorners)
					{
						_adornerLayer.Remove(adorner);
					}
				}
				_adorner.InitUserControl();
				// ReSharper disable PossibleNullReferenceException
				if (IsMouseOver && _viewModel.ParentRung.PouController.SelectedTool.ElementType == Entities.Program.ProgramElementTypes.None && _viewModel.IsFloating == false && _viewModel.IsSelected == true && _viewModel.IsComparisonExpressionValid)
				{
					// Added only when the mouse is over the block, the selected tool type is None,
					// and the view model is not floating, is selected and has a valid comparison
					// expression; otherwise it stays removed.
					_adornerLayer.Add(_adorner);
				}
				// ReSharper restore PossibleNullReferenceException
				if (_timer != null) _timer.Stop();
			}, true);
		}
	}
}
