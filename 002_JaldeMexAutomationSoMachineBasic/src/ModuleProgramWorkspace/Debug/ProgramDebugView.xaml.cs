/*
 * Code-behind for the program debug view: four toggle handlers map the checked state of the
 * warning and error buttons onto the debug message service. Showing one kind while the other
 * button is checked activates everything; otherwise only that kind is activated. Hiding one kind
 * while the other is unchecked deactivates everything; otherwise only the other kind stays active.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Debug
{
	/// <summary>
	/// Description of DebugView.xaml.
	/// </summary>
	public partial class ProgramDebugView : UserControl
	{
		/// <summary>
		/// The service is resolved once, when the field is initialized, and shared by all four
		/// handlers.
		/// </summary>
		readonly IDebugMessageService _debugMessageService = ServiceLocator.Current.GetInstance<IDebugMessageService>();

		/// <summary>
		/// The default Constructor
		/// </summary>
		public ProgramDebugView()
		{
			InitializeComponent();
			InitializeComponent();
			// The view creates its own presenter, so any DataContext that is inherited is
			// replaced.
			this.DataContext = new ProgramDebugPresenter();
		}
		/// <summary>
		/// A null IsChecked on the error button (three-state toggle) falls through and activates
		/// only warnings.
		/// </summary>
		void ShowWarning_Click(object sender, RoutedEventArgs e)
		{
			if(ErrorButton != null && ErrorButton.IsChecked != null)
			{
			    if (ErrorButton.IsChecked.Value)
			    {
			        _debugMessageService.ActivateEverything();
			        return;
			    }
			}
			_debugMessageService.ActivateWarningMessage();
		}

		void ShowError_Click(object sender, RoutedEventArgs e)
		{
			if(WarningButton != null && WarningButton.IsChecked != null)
			{
			    if (WarningButton.IsChecked.Value)
			    {
			        _debugMessageService.ActivateEverything();
			        return;
			    }
			}
			_debugMessageService.ActivateErrorMessage();
		}
		/// <summary>
		/// When the error button is still checked, hiding warnings leaves error messages as the
		/// only active kind.
		/// </summary>
		void HideWarning_Click(object sender, RoutedEventArgs e)
		{
			if(ErrorButton != null && ErrorButton.IsChecked != null)
			{
			    if (!ErrorButton.IsChecked.Value)
			    {
			        _debugMessageService.DesactivateEverything();
			        return;
			    }
			}
			_debugMessageService.ActivateErrorMessage();
		}

		void HideError_Click(object sender, RoutedEventArgs e)
		{
			if(WarningButton != null && WarningButton.IsChecked != null)
			{
			    if (!WarningButton.IsChecked.Value)
			    {
			        _debugMessageService.DesactivateEverything();
			        return;
			    }
			}
			_debugMessageService.ActivateWarningMessage();
		}
	}
}
