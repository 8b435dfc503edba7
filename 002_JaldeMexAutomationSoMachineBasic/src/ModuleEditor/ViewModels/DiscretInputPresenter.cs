/*
 * Exposes the base discrete-input controller to the editor through the presenter interface,
 * wrapping its apply and cancel logic in commands and reporting the address of the selected item.
 * The commands are created on first read and reused afterwards. Copy, paste and the validation and
 * binding hooks do nothing in this presenter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels
{
    public class DiscretInputPresenter : DiscretInputController, IPresenterConfiguration
    {
        private ICommand _applyAllCommand;
        private ICommand _cancelAllCommand;

        public DiscretInputPresenter(DeviceObject source)
            : base(source) { }

        /// <summary>
        /// The Command used to Apply any current configuration change.
        /// </summary>
        public ICommand ApplyAllCommand
        {
            get
            {
                // Built on first access and cached, so every binding shares one command whose
                // enabled state comes from ApplyAllCommandCanExecute.
                return _applyAllCommand ?? (_applyAllCommand
                    = new RelayCommand(ApplyAllCommandExecute, ApplyAllCommandCanExecute));
            }
        }

        /// <summary>
        /// The Command used to Cancel.
        /// </summary>
        public ICommand CancelAllCommand
        {
            get
            {
                // Cached the same way as the apply command.
                return _cancelAllCommand ?? (_cancelAllCommand
                    = new RelayCommand(CancelAllCommandExecute, CancelAllCommandCanExecute));
            }
        }

        /// <summary>
        /// The Command used to Copy object
        /// </summary>
        public ICommand CopyConfigurationCommand { get { return null; } }

        /// <summary>
        /// The Command used to Paste object
        /// </summary>
        public ICommand PasteConfigurationCommand { get { return null; } }

        /// <summary>
        /// Called to retrieve the plcobject HardwareId.
        /// </summary>
        public string GetSelectedAddress
        {
            get
            {
                // Null when nothing is selected; otherwise the address held by the selected item's
                // underlying object.
                return SelectedDataObjectVm == null
                    ? null
                    : SelectedDataObjectVm.BaseObject.Address;
            }
        }

        /// <summary>
        /// Validation events are ignored here, unlike the discrete-output presenter, which records
        /// senders in error.
        /// </summary>
        public void ValidationError(object sender, ValidationErrorEventArgs e)
        {
        }

        public void BindingTargetUpdated(object sender, DataTransferEventArgs e)
        {
        }

        public void BindingSourceUpdated(object sender, DataTransferEventArgs e)
        {
        }
    }
}
