namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels
{
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using CustomerSoftware.Pace.ShellToolkit.ViewModel;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters;

    /// <summary>
    /// PulseTrainOutputPresenter
    /// </summary>
    public class PulseTrainOutputPresenter : PulseTrainOutputController, IPresenterConfiguration
    {
        /// <summary>
        /// The _apply all command
        /// </summary>
        private ICommand _applyAllCommand;

        /// <summary>
        /// The _cancel all command
        /// </summary>
        private ICommand _cancelAllCommand;

        /// <summary>
        /// The _apply to selection command
        /// </summary>
        private ICommand _applySelectedCommand;

        /// <summary>
        /// The _cancel to selection command
        /// </summary>
        private ICommand _cancelSelectedCommand;

        /// <summary>
        /// The copy configuration command
        /// </summary>
        private ICommand _copyConfigurationCommand;

        /// <summary>
        /// The paste configuration command
        /// </summary>
        private ICommand _pasteConfigurationCommand;

        /// <summary>
        /// Initializes a new instance of the <see cref="PulseTrainOutputPresenter" /> class.
        /// </summary>
        /// <param name="source">The source.</param>
        public PulseTrainOutputPresenter(DeviceObject source)
            : base(source)
        {
        }

        /// <summary>
        /// Gets the apply selected command.
        /// </summary>
        /// <value>
        /// The apply selected command.
        /// </value>
        public ICommand ApplySelectedCommand
        {
            get
            {
                // Cached on first read; the handlers belong to the base controller and act only on
                // the selection.
                return this._applySelectedCommand ??
                       (this._applySelectedCommand = new RelayCommand(this.ApplySelectedCommandExecute, this.ApplySelectedCommandCanExecute));
            }
        }

        /// <summary>
        /// Gets the cancel selected command.
        /// </summary>
        /// <value>
        /// The cancel selected command.
        /// </value>
        public ICommand CancelSelectedCommand
        {
            get
            {
                // Same cached pattern; the enabling rule comes from the base controller.
                return this._cancelSelectedCommand ??
                       (this._cancelSelectedCommand = new RelayCommand(this.CancelSelectedCommandExecute, this.CancelSelectedCommandCanExecute));
            }
        }

        /// <summary>
        /// Gets the apply all command.
        /// </summary>
        /// <value>
        /// The apply all command.
        /// </value>
        public ICommand ApplyAllCommand
        {
            get
            {
                // Shared instance for every binding; the base controller supplies both execution
                // and enabling.
                return this._applyAllCommand ??
                       (this._applyAllCommand = new RelayCommand(this.ApplyAllCommandExecute, this.ApplyAllCommandCanExecute));
            }
        }

        /// <summary>
        /// Gets the cancel all command.
        /// </summary>
        /// <value>
        /// The cancel all command.
        /// </value>
        public ICommand CancelAllCommand
        {
            get
            {
                // Cached like the other commands, so CanExecute changes show on the one shared
                // instance.
                return this._cancelAllCommand ??
                       (this._cancelAllCommand = new RelayCommand(this.CancelAllCommandExecute, this.CancelAllCommandCanExecute));
            }
        }

        /// <summary>
        /// Gets the address.
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        public string GetSelectedAddress
        {
            get
            {
                // Null when no data object is selected; otherwise returns the base object's
                // address.
                return this.SelectedDataObjectVm == null ? null : this.SelectedDataObjectVm.BaseObject.Address;
            }
        }

        /// <summary>
        /// Gets the help id for <see cref="PtoTypeEnum"/>
        /// </summary>
        /// <param name="ptoType">Type of the PTo.</param>
        /// <returns>
        /// Returns the help id corresponding to the current type
        /// </returns>
        public string GetHelpId(PtoTypeEnum ptoType)
        {
            // The section topic is the fallback for any pulse type not listed below.
            string helpId = "HardwarePulseTrainOutputSection";
            switch (ptoType)
            {
                // Each listed pulse type maps to its own help topic, one to one.
                case PtoTypeEnum.PLS:
                    helpId = "HardwarePulsePLS";
                    break;
                case PtoTypeEnum.PWM:
                    helpId = "HardwarePulsePWM";
                    break;
                case PtoTypeEnum.PTO:
                    helpId = "HardwarePulsePTO";
                    break;
                case PtoTypeEnum.FREQGEN:
                    helpId = "HardwarePulseFreqGen";
                    break;
                // Same value as the initial assignment; keep the two in step if the fallback
                // changes.
                default:
                    helpId = "HardwarePulseTrainOutputSection";
                    break;
            }

            // Always one of the fixed strings, never null.
            return helpId;
        }
        #region Bindings events

        /// <summary>
        /// Occurs when a validation error is reported.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Event data for the event.</param>
        public void ValidationError(object sender, ValidationErrorEventArgs e)
        {
        }

        /// <summary>
        /// Called after the source value is transferred to the binding target.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">Event data for the event.</param>
        public void BindingTargetUpdated(object sender, DataTransferEventArgs e)
        {
        }

        /// <summary>
        /// Called after the target value is transferred to the binding source.
        /// This event is raised after the <see cref="E:System.Windows.Data.Binding.UpdateSourceTrigger"/>  value is resolved.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">Event data for the event.</param>
        public void BindingSourceUpdated(object sender, DataTransferEventArgs e)
        {
        }

        #endregion
    }
}
