/*
 * A view model for download settings that extends a business controller, passing the shared
 * connection presenter's Instance plus three flags to it. It exposes apply and cancel commands for
 * the view to bind. Each command is created on first read and cached, so every binding gets the
 * same instance.
 */
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection.DownloadSettings
{
    public class DownloadSettingsPresenter : JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.DownloadSettingsController
    {
        #region Commands
        private CustomerSoftware.Pace.ShellToolkit.ViewModel.RelayCommand _applyCommand;
        public ICommand ApplyCommand
        {
            get
            {
                return _applyCommand ?? (_applyCommand = new CustomerSoftware.Pace.ShellToolkit.ViewModel.RelayCommand(ApplyCommandExcecute, ApplyCommandCanExcecute));
            }
        }

        private CustomerSoftware.Pace.ShellToolkit.ViewModel.RelayCommand _cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new CustomerSoftware.Pace.ShellToolkit.ViewModel.RelayCommand(CancelCommandExecute, CancelCommandCanExcecute));
            }
        }

        #endregion


        /// <summary>
        /// The three flags go unchanged to the base constructor.
        /// </summary>
        public DownloadSettingsPresenter(bool isConnected, bool canResetMemories, bool canSelectMetadata) : base(UI.Presenters.SharedPresenters.ConnectionPresenter.Instance, isConnected, canResetMemories, canSelectMetadata)
        {
        }
    }
}
