namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels
{
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using CustomerSoftware.Pace.ShellToolkit.ViewModel;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters;

    /// <summary>
    /// IoPresenter
    /// </summary>
    public class IoPresenter : IoController, IPresenterConfiguration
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
        /// Initializes a new instance of the <see cref="IoPresenter" /> class.
        /// </summary>
        /// <param name="selectedDevice">The selected device.</param>
        /// <param name="currentViewType">Type of the current view.</param>
        public IoPresenter(DeviceObject selectedDevice, ConfigurationViewType currentViewType)
            : base(selectedDevice, currentViewType)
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
                // Cached on first read so all bindings share one command; execution and enabling
                // come from the base controller.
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
                // Same lazy, cached pattern; the cancel behaviour lives in the base controller.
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
                // Cached command acting on the current selection; the base controller decides when
                // it is enabled.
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
                // Cached so the bound command instance stays the same for the presenter's
                // lifetime.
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
                // Uses SelectedItem rather than a data object view model; the result is null when
                // no item is selected.
                return this.SelectedItem == null ? null : this.SelectedItem.BaseObject.Address;
            }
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
        /// This event is raised after the <see cref="E:System.Windows.Data.Binding.UpdateSourceTrigger" />  value is resolved.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">Event data for the event.</param>
        public void BindingSourceUpdated(object sender, DataTransferEventArgs e)
        {
        }

        #endregion
    }
}
