/*
 * Hosts the data logging records grid inside an owner window. When the DataContext becomes a
 * DataLoggingAdvancedViewModel, it is kept and its grid is validated. Closing the owner runs the
 * view model's CancelAllCommand when it can execute. Unloading the control commits the pending
 * grid edit, or cancels it if the commit throws. It then closes the owner itself, after detaching
 * the closing handler.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.DataLogging;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;
using Xceed.Wpf.DataGrid;
using Control = System.Windows.Controls.Control;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
	/// <summary>
	/// Interaction logic for DataLoggingAssistant.xaml
	/// </summary>
	public partial class DataLoggingAssistant : UserControl
	{
		#region Members

		private readonly Window _owner;
		private DataLoggingAdvancedViewModel _dataLoggingAdvancedViewModel;

		#endregion
		#region Properties

		/// <summary>
		/// IsEditable defaults to false.
		/// </summary>
		public static readonly DependencyProperty IsEditableProperty = DependencyProperty.Register("IsEditable",typeof (bool),typeof (DataLoggingAssistant),new UIPropertyMetadata(false));

		public bool IsEditable
		{
            get { return (bool)GetValue(IsEditableProperty); }
			set { SetValue(IsEditableProperty, value); }
		}

		#endregion


		#region Constructors

		public DataLoggingAssistant(Window owner)
		{
			InitializeComponent();
			DataContextChanged += OnDatalogingAssistantDataContextChanged;

			_owner = owner;
			if (_owner != null)
			{
				_owner.Closing += OwnerClosing;
			}
			// Every unload goes through the apply handler, so pending edits are committed whenever
			// the control leaves the tree.
			Unloaded += ApplyCancelButtons_ApplyButtonClick;

			var gridColumnResizeHelper = new GridColumnResizeHelper();
			gridColumnResizeHelper.AjustColumnsSize(RecordsGrid, new List<int>{3} );

			// Cells enter edit mode only through the begin-edit command or a click on the current
			// cell.
			RecordsGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
		}

		private void OnDatalogingAssistantDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Any other DataContext type leaves the previously stored view model in place.
			var dataLoggingAdvancedViewModel = DataContext as DataLoggingAdvancedViewModel;
			if (dataLoggingAdvancedViewModel != null)
			{
				_dataLoggingAdvancedViewModel = dataLoggingAdvancedViewModel;
				_dataLoggingAdvancedViewModel.ValidateGrid();
			}
		}

		private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
		{
			var element = (FrameworkElement)sender;
			if (element != null && element.ContextMenu != null)
			{
				// A ContextMenu is not part of the element's visual tree and does not inherit its
				// DataContext, so the DataContext is copied here before the menu opens.
				element.ContextMenu.DataContext = DataContext;
			}
		}
		#endregion

		private void OwnerClosing(object sender, CancelEventArgs e)
		{
			if (_dataLoggingAdvancedViewModel != null)
			{
				if (_dataLoggingAdvancedViewModel.CancelAllCommand != null && _dataLoggingAdvancedViewModel.CancelAllCommand.CanExecute(null))
					_dataLoggingAdvancedViewModel.CancelAllCommand.Execute(null);
			}
		}

		#region Grid Methods

		private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
		{
		        try
		        {
			        {
				        RecordsGrid.EndEdit();
			        }
		        }
		        catch
		        {
			        {
				        // Any exception from EndEdit is swallowed and the pending edit is
				        // discarded.
				        RecordsGrid.CancelEdit();
			        }
		        }
		        {
			        // The handler is detached before Close so that closing after a commit does not
			        // also run CancelAllCommand.
			        if (_dataLoggingAdvancedViewModel != null && _owner != null)
			        {
				        _owner.Closing -= OwnerClosing;
				        _owner.Close();
			        }
		        }
		}

		#endregion

        
	}
}
