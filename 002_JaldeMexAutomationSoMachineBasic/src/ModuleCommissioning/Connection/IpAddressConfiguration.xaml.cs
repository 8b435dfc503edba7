/*
 * Code-behind for an IP address configuration view hosted in an owner window. It hooks the owner's
 * Closing event on construction and removes that handler either when the owner closes or before
 * the apply button closes the owner.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection
{
	/// <summary>
	/// Interaction logic for IpAddressConfiguration.xaml
	/// </summary>
	public partial class IpAddressConfiguration
	{
		private readonly Window _owner;

		public IpAddressConfiguration(Window owner)
		{
			InitializeComponent();
			_owner = owner;
			_owner.Closing += OwnerClosing;
		}

		private void OwnerClosing(object sender, CancelEventArgs e)
		{
			Unsubscribe();
		}

		private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
		{
			// Unhooking before Close means the Closing event raised by Close finds no handler
			// left.
			Unsubscribe();
			_owner.Close();
		}

		private void Unsubscribe()
		{
			if (_owner != null)
			{
				_owner.Closing -= OwnerClosing;
			}
		}
	}
}
