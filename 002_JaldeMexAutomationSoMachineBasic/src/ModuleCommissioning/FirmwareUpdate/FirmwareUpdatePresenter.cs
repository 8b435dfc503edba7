namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.FirmwareUpdate
{
	using System.Windows.Input;
	using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.FirmwareUpdate;
	using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

	/// <summary>
	/// Exposes the controller's update, reset and file-path handlers as bindable commands; the
	/// logic itself lives in FirmwareUpdateController.
	/// </summary>
	public class FirmwareUpdatePresenter : FirmwareUpdateController
	{
		#region Commands

		#region UpdateCommand

		private ICommand _updateCommand;

		/// <summary>
		/// Returns an ICommand that runs the firmware update.
		/// </summary>
		public ICommand UpdateCommand
		{
			get
			{
				// The command is created on first read and then reused, so bindings always see the
				// same instance and its CanExecute state.
				return _updateCommand ?? (_updateCommand = new RelayCommand(UpdateCommandExecute, UpdateCommandCanExecute));
			}
		}

		#endregion

		#region ResetCommand

		private ICommand _resetCommand;

		/// <summary>
		/// Returns an ICommand that runs the reset.
		/// </summary>
		public ICommand ResetCommand
		{
			get
			{
				return _resetCommand ?? (_resetCommand = new RelayCommand(ResetCommandExecute, ResetCommandCanExecute));
			}
		}

		#endregion

		#region ChangeFilePathCommand

		private ICommand _changeFilePathCommand;

		/// <summary>
		/// Returns an ICommand that changes the file path.
		/// </summary>
		public ICommand ChangeFilePathCommand
		{
			get
			{
				return _changeFilePathCommand ?? (_changeFilePathCommand = new RelayCommand(ChangeFilePathCommandExecute, ChangeFilePathCommandCanExecute));
			}
		}

		#endregion

		#endregion

		/// <summary>
		/// The controller can only show dialogs and file pickers after this runs; until the view's
		/// Loaded event fires, AttachedView is unset.
		/// </summary>
		public void OnViewLoaded(IFirmwareUpdateView firmwareUpdateView)
		{
			AttachedView = firmwareUpdateView;
		}
	}
}
