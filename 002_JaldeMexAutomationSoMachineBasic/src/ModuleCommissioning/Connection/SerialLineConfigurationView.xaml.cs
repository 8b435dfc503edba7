/*
 * Code-behind for a serial line configuration view that closes its owner window when the apply or
 * cancel button is clicked. A null owner makes the click do nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection
{
	/// <summary>
	/// Interaction logic for SerialLineConfigurationView.xaml
	/// </summary>
	public partial class SerialLineConfigurationView
	{
		private readonly Window _owner;

		public SerialLineConfigurationView(Window owner)
		{
			InitializeComponent();
			_owner = owner;
		}

		private void ApplyCancelButtonClick(object sender, RoutedEventArgs e)
		{
			if (_owner != null)
			{
				_owner.Close();
			}
		}
	}
}
