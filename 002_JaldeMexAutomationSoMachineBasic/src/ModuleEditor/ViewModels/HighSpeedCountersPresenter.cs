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
    /// HighSpeedCountersPresenter
    /// </summary>
    public class HighSpeedCountersPresenter : HighSpeedCounterController, IPresenterConfiguration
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
        /// Initializes a new instance of the <see cref="HighSpeedCountersPresenter" /> class.
        /// </summary>
        /// <param name="source">The source.</param>
        public HighSpeedCountersPresenter(DeviceObject source)
            : base(source)
        {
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
                // Created on first read and cached, so every binding gets the same command
                // instance and CanExecute is re-queried on that one object. Both handlers come
                // from the base controller.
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
                // Same lazy, cached pattern as the apply command; the cancel logic and its
                // enabling rule live in the base controller.
                return this._cancelAllCommand ??
                       (this._cancelAllCommand = new RelayCommand(this.CancelAllCommandExecute, this.CancelAllCommandCanExecute));
            }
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
                // Cached after the first read. Whether it is enabled depends on the base
                // controller's own test for the selection.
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
                // Cached like the other commands so bindings never see the instance change.
                return this._cancelSelectedCommand ??
                       (this._cancelSelectedCommand = new RelayCommand(this.CancelSelectedCommandExecute, this.CancelSelectedCommandCanExecute));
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
                // Null when nothing is selected, so callers must handle a null address. A selected
                // item is assumed to carry a non-null base object.
                return this.SelectedDataObjectVm == null ? null : this.SelectedDataObjectVm.BaseObject.Address;
            }
        }

        /// <summary>
        /// Gets the help id for <see cref="HscViewModelTypeEnum"/>
        /// </summary>
        /// <param name="hscType">Type of the HSC.</param>
        /// <returns>Returns the help id corresponding to the current type</returns>
        public string GetHelpId(HscViewModelTypeEnum hscType)
        {
            // Starts as the general section topic, so any type without its own page falls back to
            // it.
            string helpId = "HardwareHighSeedCounterSection";
            switch (hscType)
            {
                // Both single counter variants share one help topic.
                case HscViewModelTypeEnum.SINGLE:
                case HscViewModelTypeEnum.SINGLE_TYPE2:
                    helpId = "HardwareHighSeedCounterMainSingle";
                    break;
                // Frequency meters have a topic of their own.
                case HscViewModelTypeEnum.FREQMETER:
                    helpId = "HardwareHighSeedCounterFreqMeter";
                    break;
                // Resets to the section topic; this repeats the initial value, so the two must be
                // kept the same.
                default:
                    helpId = "HardwareHighSeedCounterSection";
                    break;
            }

            // Never null: every path assigns one of the fixed topic strings.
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
