/*
 * Exposes the application's single ConnectionController as a set of bindable commands. The
 * instance is made on the first read of Instance and kept, so every module that binds to it shares
 * one connection state. Each command is created on the first read of its property, pairing a
 * controller method with its can-execute test. The same object is returned afterwards, so bindings
 * and CommandManager requeries always see one command.
 */
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters
{
    /// <summary>
    /// The one connection of the application, shared by the commissioning, program and display
    /// modules, with its commands for the views.
    /// </summary>
    public class ConnectionPresenter : ConnectionController
    {
        /// <summary>
        /// Null until Instance is first read. There is no explicit constructor, so the default
        /// public one can still create separate presenters.
        /// </summary>
        private static ConnectionPresenter _instance;

        private ICommand _connectCommand;
        private ICommand _disconnectCommand;
        private ICommand _runStopCommand;
        private ICommand _downloadCommand;
        private ICommand _downloadSettingsCommand;
        private ICommand _editIpAddressCommand;
        private ICommand _editSerialLineCommand;
        private ICommand _refreshDevicesCommand;
        private ICommand _backupOnlineChangesCommand;
        private ICommand _downloadMetadataCommand;

        public static ConnectionPresenter Instance
        {
            get { return _instance ?? (_instance = new ConnectionPresenter()); }
        }

        public ICommand ConnectCommand
        {
            // Every command property follows the same ?? pattern: one RelayCommand per presenter,
            // built lazily.
            get { return _connectCommand ?? (_connectCommand = new RelayCommand(() => ConnectCommandExecute(), ConnectCommandCanExecute)); }
        }

        public ICommand DisconnectCommand
        {
            get { return _disconnectCommand ?? (_disconnectCommand = new RelayCommand(() => DisconnectCommandExecute(true, null), DisconnectCommandCanExecute)); }
        }

        public ICommand RunStopCommand
        {
            // RunStop, DownloadSettings, EditIpAddress and EditSerialLine pass the controller
            // methods themselves, so those methods receive the command parameter from the view.
            get { return _runStopCommand ?? (_runStopCommand = new RelayCommand(RunStopCommandExecute, RunStopCommandCanExecute)); }
        }

        public ICommand DownloadCommand
        {
            get { return _downloadCommand ?? (_downloadCommand = new RelayCommand(() => DownloadCommandExecute(), DownloadCommandCanExecute)); }
        }

        public ICommand DownloadSettingsCommand
        {
            get { return _downloadSettingsCommand ?? (_downloadSettingsCommand = new RelayCommand(DownloadSettingsCommandExecute, DownloadSettingsCommandCanExecute)); }
        }

        public ICommand EditIpAddressCommand
        {
            get { return _editIpAddressCommand ?? (_editIpAddressCommand = new RelayCommand(EditIpAddressCommandExecute, EditIpAddressCommandCanExecute)); }
        }

        public ICommand EditSerialLineCommand
        {
            get { return _editSerialLineCommand ?? (_editSerialLineCommand = new RelayCommand(EditSerialLineCommandExecute, EditSerialLineCommandCanExecute)); }
        }

        public ICommand RefreshDevicesCommand
        {
            // This is the only command without a can-execute test, so it is always enabled. It
            // calls RefreshDevices on ConnectionDevicesController directly.
            get { return _refreshDevicesCommand ?? (_refreshDevicesCommand = new RelayCommand(ConnectionDevicesController.RefreshDevices)); }
        }

        public ICommand BackupOnlineChangesCommand
        {
            get { return _backupOnlineChangesCommand ?? (_backupOnlineChangesCommand = new RelayCommand(() => BackupOnlineChangesCommandExecute(), BackupOnlineChangesCommandCanExecute)); }
        }

        public ICommand DownloadMetadataCommand
        {
            get { return _downloadMetadataCommand ?? (_downloadMetadataCommand = new RelayCommand(() => DownloadMetadataCommandExecute(), DownloadMetadataCommandCanExecute)); }
        }

        /// <summary>
        /// Asked when a user function's signature changed: the next download must build the whole
        /// program again. Every download writes the whole application (CopyApplication), so there
        /// is nothing more to force.
        /// </summary>
        public void ForceNextCompilation()
        {
        }
    }
}
