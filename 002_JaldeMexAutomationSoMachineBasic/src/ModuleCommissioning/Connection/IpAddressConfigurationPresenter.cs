/*
 * Exposes a network CPU view model and a lazily created apply command for an IP address
 * configuration view. Executing the command hands the device to the controller's
 * EditCommunication. The command is enabled only while a device is present, the shared
 * ConnectionPresenter application context reports no operation in progress, and the device reports
 * itself valid.
 */
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection
{
	public class IpAddressConfigurationPresenter
	{
		#region Fields

		private readonly NetManageController _controller;
		private readonly NetworkCpuViewModel _networkDevice;
		private ICommand _applySelectedCommand;

		#endregion Fields

		#region Properties

		public NetworkCpuViewModel NetworkDevice
		{
			get
			{
				return _networkDevice;
			}
		}

		#endregion Properties

		#region Constructors 

		public IpAddressConfigurationPresenter(NetManageController controller, NetworkCpuViewModel deviceViewModel)
		{
			_controller = controller;
			_networkDevice = deviceViewModel;
		}

		#endregion Constructors 

		#region Methods

		private void ApplySelectedCommandExecute()
		{
			_controller.EditCommunication(_networkDevice);
		}

		private bool ApplySelectedCommandCanExecute()
		{
			// The null test comes first, so IsValid is never read when there is no device.
			return (_networkDevice != null)
					&& (!ConnectionPresenter.Instance.ApplicationContext.OperationInProgress)
					&& (_networkDevice.IsValid);
		}

		#endregion Methods

		#region Commands

		public ICommand ApplySelectedCommand
		{
			// The command is built on first read and cached, so every binding shares one instance.
			get { return _applySelectedCommand ?? (_applySelectedCommand = new RelayCommand(ApplySelectedCommandExecute, ApplySelectedCommandCanExecute)); }
		}

		#endregion Commands
	}
}
