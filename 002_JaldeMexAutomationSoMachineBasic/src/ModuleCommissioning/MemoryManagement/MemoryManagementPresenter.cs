namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.MemoryManagement
{
	using System.Windows.Input;
	using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
	using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.MemoryManagement;
	using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

	/// <summary>
	/// Wraps MemoryManagementController handlers in lazily created commands. The two password
	/// commands have no CanExecute, so they are always enabled.
	/// </summary>
	public class MemoryManagementPresenter : MemoryManagementController
	{
		#region Commands

		private ICommand _sendPasswordCommand;
		private ICommand _sendDownloadPasswordCommand;

		private ICommand _backupCommand;
		private ICommand _restoreCommand;
		private ICommand _eraseCommand;
		private ICommand _createImageCommand;
		private ICommand _readImageCommand;

		private ICommand _resetCommand;
		private ICommand _changeFilePathCommand;
		private ICommand _changeFolderPathCommand;
		private ICommand _changeFirmwarePathCommand;

		private ICommand _closeCommand;

		#region SendPasswordCommand

		/// <summary>
		/// Returns an ICommand that sends the password.
		/// </summary>
		public ICommand SendPasswordCommand
		{
			get
			{
				return _sendPasswordCommand ?? (_sendPasswordCommand = new RelayCommand(SendPasswordCommandExecute));
			}
		}

		#endregion

		#region SendDownloadPasswordCommand

		/// <summary>
		/// Returns an ICommand that sends the download password.
		/// </summary>
		public ICommand SendDownloadPasswordCommand
		{
			get
			{
				return _sendDownloadPasswordCommand ?? (_sendDownloadPasswordCommand = new RelayCommand(SendDownloadPasswordCommandExecute));
			}
		}

		#endregion

		#region BackupCommand

		/// <summary>
		/// Returns an ICommand that runs the backup.
		/// </summary>
		public ICommand BackupCommand
		{
			get
			{
				return _backupCommand ?? (_backupCommand = new RelayCommand(BackupCommandExecute, BackupCommandCanExecute));
			}
		}

		#endregion

		#region RestoreCommand

		/// <summary>
		/// Returns an ICommand that runs the restore.
		/// </summary>
		public ICommand RestoreCommand
		{
			get
			{
				return _restoreCommand ?? (_restoreCommand = new RelayCommand(RestoreCommandExecute, RestoreCommandCanExecute));
			}
		}

		#endregion

		#region EraseCommand

		/// <summary>
		/// Returns an ICommand that runs the erase.
		/// </summary>
		public ICommand EraseCommand
		{
			get
			{
				return _eraseCommand ?? (_eraseCommand = new RelayCommand(EraseCommandExecute, EraseCommandCanExecute));
			}
		}

		#endregion

		#region CreateImageCommand

		/// <summary>
		/// Returns an ICommand that creates an image.
		/// </summary>
		public ICommand CreateImageCommand
		{
			get
			{
				return _createImageCommand ?? (_createImageCommand = new RelayCommand(CreateImageCommandExecute, CreateImageCommandCanExecute));
			}
		}

		#endregion

		#region ReadImageCommand

		/// <summary>
		/// Returns an ICommand that reads an image.
		/// </summary>
		public ICommand ReadImageCommand
		{
			get
			{
				return _readImageCommand ?? (_readImageCommand = new RelayCommand(ReadImageCommandExecute, ReadImageCommandCanExecute));
			}
		}

		#endregion

		#region ResetCommand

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

		#region ChangeFolderPathCommand

		/// <summary>
		/// Returns an ICommand that changes the folder path.
		/// </summary>
		public ICommand ChangeFolderPathCommand
		{
			get
			{
				// This command reuses the file-path CanExecute, so the folder and file choosers
				// are enabled and disabled together.
				return _changeFolderPathCommand ?? (_changeFolderPathCommand = new RelayCommand(ChangeFolderPathCommandExecute, ChangeFilePathCommandCanExecute));
			}
		}

		#endregion

		#region ChangeFirmwarePathCommand

		/// <summary>
		/// Returns an ICommand that changes the firmware path.
		/// </summary>
		public ICommand ChangeFirmwarePathCommand
		{
			get
			{
				return _changeFirmwarePathCommand ?? (_changeFirmwarePathCommand = new RelayCommand(ChangeFirmwarePathCommandExecute, ChangeFirmwarePathCommandCanExecute));
			}
		}

		#endregion

		#region CloseCommand

		/// <summary>
		/// Returns an ICommand that closes the view.
		/// </summary>
		public ICommand CloseCommand
		{
			get
			{
				return _closeCommand ?? (_closeCommand = new RelayCommand(CloseCommandExecute, CloseCommandCanExecute));
			}
		}

		#endregion

		#endregion

		/// <summary>
		/// The connection controller is handed to the base controller unchanged.
		/// </summary>
		public MemoryManagementPresenter(ConnectionController connectionController)
			: base(connectionController)
		{
		}

		/// <summary>
		/// The view registers itself here on load; calls that reach AttachedView before this have
		/// no view to use.
		/// </summary>
		public void OnViewLoaded(IMemoryManagementView memoryManagementView)
		{
			AttachedView = memoryManagementView;
		}
	}
}
