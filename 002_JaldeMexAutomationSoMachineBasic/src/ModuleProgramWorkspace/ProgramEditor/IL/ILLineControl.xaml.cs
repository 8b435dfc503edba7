/*
 * A WPF control for one instruction-list line of a rung. It reads its InstructionLineViewModel
 * from the DataContext and reaches the view model's parent RungController, then exposes that
 * controller's clipboard and editing commands. Dragging with the left button held extends a run of
 * selected lines. Hovering the insert zones marks this line as the paste target, and setting
 * InsertAboveRequired or InsertBellowRequired to true runs the paste. Handlers are attached on
 * Loaded, or on a DataContext change after loading, and detached on Unloaded.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.IL
{
	/// <summary>
	///   Interaction logic for ILLineControl.xaml
	/// </summary>
	public sealed partial class ILLineControl : UserControl
	{
		#region DEPENDENCY PROPERTIES

		/// <summary>
		/// Default false; the mouse-enter handlers for the insert zones set it to true and the
		/// mouse-leave handlers set it back.
		/// </summary>
		public static readonly DependencyProperty CanPasteAboveProperty =
			DependencyProperty.Register("CanPasteAbove", typeof(bool), typeof(ILLineControl), new UIPropertyMetadata(false));

		public static readonly DependencyProperty CanPasteBellowProperty =
			DependencyProperty.Register("CanPasteBellow", typeof(bool), typeof(ILLineControl), new UIPropertyMetadata(false));

		/// <summary>
		/// The callback fires only when the value actually changes, so a second paste needs the
		/// property to go back to false first.
		/// </summary>
		public static readonly DependencyProperty InsertAboveRequiredProperty =
			DependencyProperty.Register("InsertAboveRequired", typeof(bool), typeof(ILLineControl), new UIPropertyMetadata(InsertAboveRequiredPropertyChanged));

		public static readonly DependencyProperty InsertBellowRequiredProperty =
			DependencyProperty.Register("InsertBellowRequired", typeof(bool), typeof(ILLineControl), new UIPropertyMetadata(InsertBellowRequiredPropertyChanged));

		#endregion

		#region PRIVATE FIELD

		/// <summary>
		/// Set only while the control is loaded; null before Loaded and after Unloaded.
		/// </summary>
		private InstructionLineViewModel _viewModel;
		/// <summary>
		/// Taken from _viewModel.ParentRung when handlers are attached, and null if the parent is
		/// not a RungController.
		/// </summary>
		private RungController _rungController;

		#endregion

		#region PUBLIC PROPERTY

		/// <summary>
		///   Boolean to know if the row can get content of copy buffer above
		/// </summary>
		public bool CanPasteAbove
		{
			get { return (bool) GetValue(CanPasteAboveProperty); }
			set { SetValue(CanPasteAboveProperty, value); }
		}

		/// <summary>
		///   Boolean to know if the row can get content of copy buffer bellow
		/// </summary>
		public bool CanPasteBellow
		{
			get { return (bool) GetValue(CanPasteBellowProperty); }
			set { SetValue(CanPasteBellowProperty, value); }
		}

		public bool InsertAboveRequired
		{
			get { return (bool) GetValue(InsertAboveRequiredProperty); }
			set { SetValue(InsertAboveRequiredProperty, value); }
		}

		/// <summary>
		/// Sets InsertAbove on the view model before running PasteCommand, so the paste can use
		/// that flag to choose its position. Setting the property to false does nothing here.
		/// </summary>
		private static void InsertAboveRequiredPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
		{
			var ilLineControl = dependencyObject as ILLineControl;

			if (ilLineControl == null)
				return;

			if (ilLineControl.InsertAboveRequired)
			{
				ilLineControl._viewModel.InsertAbove = true;
				if (ilLineControl._rungController.PasteCommand.CanExecute(null))
					ilLineControl._rungController.PasteCommand.Execute(null);
			}
		}

		public bool InsertBellowRequired
		{
			get { return (bool) GetValue(InsertBellowRequiredProperty); }
			set { SetValue(InsertBellowRequiredProperty, value); }
		}

		private static void InsertBellowRequiredPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
		{
			var ilLineControl = dependencyObject as ILLineControl;

			if (ilLineControl == null)
				return;

			if (ilLineControl.InsertBellowRequired)
			{
				ilLineControl._viewModel.InsertBelow = true;
				if (ilLineControl._rungController.PasteCommand.CanExecute(null))
					ilLineControl._rungController.PasteCommand.Execute(null);
			}
		}

		/// <summary>
		/// These command properties read _rungController, which stays null until the control is
		/// loaded with a suitable view model.
		/// </summary>
		public ICommand CopyCommand
		{
			get { return _rungController.CopyCommand; }
		}

		public ICommand CutCommand
		{
			get { return _rungController.CutCommand; }
		}

		public ICommand PasteCommand
		{
			get { return _rungController.PasteCommand; }
		}

		public ICommand DeleteInstructionsCommand
		{
			get { return _rungController.DeleteInstructionsCommand; }
		}

		public ICommand InsertNewLineCommand
		{
			get { return _rungController.InsertNewLineCommand; }
		}

		#endregion

		#region Constructor

		public ILLineControl()
		{
			InitializeComponent();
			// Needed so that Focus() in OnViewModelPropertyChanged can move keyboard focus to this
			// line.
			Focusable = true;

			Loaded += OnLoaded;
			Unloaded += OnUnloaded;
			DataContextChanged += OnDataContextChanged;
			Line.MouseEnter += OnLineMouseEnter;
		}

		#endregion

		#region PRIVATE METHODS

		/// <summary>
		/// With the button held, the first entry in SelectedInstructions is the anchor, and the
		/// selection is rebuilt as the contiguous range from the anchor to this line. For example,
		/// anchor 3 and hover 6 selects 3, 4, 5 and 6; anchor 3 and hover 1 selects 3, 2 and 1.
		/// </summary>
		private void OnLineMouseEnter(object sender, MouseEventArgs e)
		{
			if (IsLoaded && e.LeftButton == MouseButtonState.Pressed)
			{
				int currentLine = _viewModel.SerialNumber;
				if (_rungController.SelectedInstructions.Count > 0)
				{
					int firstSelectedLine = _rungController.SelectedInstructions.First().SerialNumber;

					// Clears the old range first, so moving back toward the anchor shrinks the
					// selection.
					_rungController.UnSelectAllInstructionsLines();

					if (currentLine < firstSelectedLine)
					{
						for (int i = firstSelectedLine; i >= currentLine; i--)
						{
							_rungController.SelectIlLine(i, true);
						}
					}
					else if (currentLine > firstSelectedLine)
					{
						for (int i = firstSelectedLine; i <= currentLine; i++)
						{
							_rungController.SelectIlLine(i, true);
						}
					}
					else
					{
						_rungController.SelectIlLine(firstSelectedLine, true);
					}
				}
				else if (ServiceLocator.Current.GetInstance<IProgramWorkspaceController>().GetSelectedRungController() == _rungController)
				{
					_rungController.SelectIlLine(currentLine, !_viewModel.IsSelected);
				}
			}
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Changes before loading are ignored because OnLoaded reads the DataContext itself.
			if (IsLoaded)
			{
				UnsubscribeEventHandlers();
				_viewModel = e.NewValue as InstructionLineViewModel;
				SubscribeEventHandlers();
			}
		}

		private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Takes keyboard focus when this line becomes selected; deselection leaves focus
			// alone.
			if (e.PropertyName == "IsSelected" && _viewModel.IsSelected)
			{
				Focus();
			}
		}

		private void OnUnloaded(object sender, RoutedEventArgs e)
		{
			UnsubscribeEventHandlers();
		}

		private void OnLoaded(object sender, RoutedEventArgs ev)
		{
			_viewModel = DataContext as InstructionLineViewModel;
			SubscribeEventHandlers();
		}

		private void SubscribeEventHandlers()
		{
			if (_viewModel != null)
			{
				_viewModel.PropertyChanged += OnViewModelPropertyChanged;
				_rungController = _viewModel.ParentRung as RungController;
				if (_rungController != null)
				{
					_rungController.InstructionsChanged += OnInstructionsChanged;
				}
			}
		}

		/// <summary>
		/// Removes both subscriptions and drops both references, so a later Subscribe starts fresh.
		/// </summary>
		private void UnsubscribeEventHandlers()
		{
			if (_viewModel != null)
			{
				_viewModel.PropertyChanged -= OnViewModelPropertyChanged;
				if (_rungController != null)
				{
					_rungController.InstructionsChanged -= OnInstructionsChanged;
					_rungController = null;
				}
				_viewModel = null;
			}
		}

		/// <summary>
		/// Every loaded line of the rung handles this event, so the scan repeats once per line
		/// control. Each line with empty text is put into editing mode. Because each empty line
		/// unselects all before selecting itself, the last empty line in the list ends up as the
		/// only selected one.
		/// </summary>
		private void OnInstructionsChanged(object sender, EventArgs e)
		{
			if (_rungController != null)
			{
				foreach (InstructionLineViewModel instructionLine in _rungController.InstructionLines)
				{
					if (string.IsNullOrEmpty(instructionLine.InstText))
					{
						_rungController.UnSelectAllInstructionsLines();
						_rungController.SelectIlLine(instructionLine.SerialNumber, true);
						instructionLine.IsEditing = true;
					}
				}
			}
		}

		/// <summary>
		/// Offers paste-above only when the clipboard holds IL data, this rung is selected, and no
		/// line of the rung is being edited.
		/// </summary>
		private void OnInsertAboveMouseEnter(object sender, MouseEventArgs e)
		{
			if (IsLoaded && ClipboardHelper.IlDatas() && _rungController != null && _rungController.IsRungSelected)
			{
				if (!_rungController.InstructionLines.Any(il => il.IsEditing))
				{
					CanPasteAbove = true;
					_viewModel.InsertAbove = true;
				}
			}
		}

		/// <summary>
		/// Resets both flags on leave whatever enter did, so a hover that never armed the zone
		/// still clears them.
		/// </summary>
		private void OnInsertAboveMouseLeave(object sender, MouseEventArgs e)
		{
			if (IsLoaded)
			{
				CanPasteAbove = false;
				_viewModel.InsertAbove = false;
			}
		}

		/// <summary>
		/// Same conditions as OnInsertAboveMouseEnter, but for pasting below this line.
		/// </summary>
		private void OnInsertBelowMouseEnter(object sender, MouseEventArgs e)
		{
			if (IsLoaded && ClipboardHelper.IlDatas() && _rungController != null && _rungController.IsRungSelected)
			{
				if (!_rungController.InstructionLines.Any(il => il.IsEditing))
				{
					CanPasteBellow = true;
					_viewModel.InsertBelow = true;
				}
			}
		}

		private void OnInsertBelowMouseLeave(object sender, MouseEventArgs e)
		{
			if (IsLoaded)
			{
				CanPasteBellow = false;
				_viewModel.InsertBelow = false;
			}
		}
		#endregion

	}
}
