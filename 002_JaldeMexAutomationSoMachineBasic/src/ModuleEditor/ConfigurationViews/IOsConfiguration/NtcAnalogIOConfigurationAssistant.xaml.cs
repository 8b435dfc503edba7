/*
 * Code-behind for the NTC analog I/O assistant hosted in an owner window. It keeps the last
 * IoPresenter set as DataContext and, when the owner window is closing, runs that presenter's
 * cancel command. The apply/cancel buttons close the window themselves after detaching that
 * handler.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
	/// <summary>
	/// Interaction logic for NtcAnalogIOConfigurationAssistant.xaml
	/// </summary>
	public partial class NtcAnalogIoConfigurationAssistant : UserControl
	{
		private readonly Window _owner;
		private IoPresenter _ioPresenter;

		public NtcAnalogIoConfigurationAssistant(Window owner)
		{
			this.InitializeComponent();

			_owner = owner;
			if (_owner != null)
			{
				_owner.Closing += OwnerClosing;
			}

			// The presenter is captured on DataContext changes because it is not yet available
			// when the constructor runs.
			DataContextChanged += AssistantDataContextChanged;
		}

		private void AssistantDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// A DataContext that is not an IoPresenter leaves the previously captured presenter in
			// place.
			var presenter = DataContext as IoPresenter;
			if (presenter != null)
			{
				_ioPresenter = presenter;
			}
		}

		private void OwnerClosing(object sender, CancelEventArgs e)
		{
			if (_ioPresenter != null && _ioPresenter.CancelAllCommand != null && _ioPresenter.CancelAllCommand.CanExecute(null))
			{
				_ioPresenter.CancelSelectedCommand.Execute(null);
			}
		}

		/// <summary>
		/// Occurs when the apply/cancel button is clicked
		/// </summary>
		/// <param name="sender">ApplyCancel Button</param>
		/// <param name="e">routed arguments</param>
		private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
		{
			// Unsubscribing before Close keeps OwnerClosing from running its cancel command for a
			// close that the buttons started.
			_owner.Closing -= this.OwnerClosing;
			_owner.Close();
		}
	}
}
