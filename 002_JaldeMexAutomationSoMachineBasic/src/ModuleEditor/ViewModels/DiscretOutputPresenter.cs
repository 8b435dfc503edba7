using System;
using System.Collections.Generic;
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
    /// <summary>
    /// Presenter for discrete output settings; besides apply and cancel, it records which bound
    /// elements have validation errors.
    /// </summary>
    public class DiscretOutputPresenter : DiscretOutputController, IPresenterConfiguration
    {
        private ICommand _applyAllCommand;
        private ICommand _cancelAllCommand;

        public DiscretOutputPresenter(DeviceObject source)
            : base(source) { }

        /// <summary>
        /// The Command used to Apply any current configuration change.
        /// </summary>
        public ICommand ApplyAllCommand
        {
            get
            {
                // Created on first read and then reused, so the view always binds the same
                // command.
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
                // Null when no object is selected, so callers must handle a missing address.
                return SelectedDataObjectVm == null
                    ? null
                    : SelectedDataObjectVm.BaseObject.Address;
            }
        }

        /// <summary>
        /// Called when validation fails for a binding element.
        /// </summary>
        public void ValidationError(object sender, ValidationErrorEventArgs e)
        {
            // Every failure adds the sender again, so one element can appear more than once; a
            // later update removes only one entry.
            if (e.Action == ValidationErrorEventAction.Removed)
            {
                _objectsInError.Remove(sender);
                return;
            }
            _objectsInError.Add(sender);
        }

        /// <summary>
        /// Called when a value in a Target binding element of a view have been changed.
        /// </summary>
        public void BindingTargetUpdated(object sender, DataTransferEventArgs e)
        {
            // Any successful transfer in either direction clears one error entry for that element.
            if (_objectsInError.Contains(sender))
            {
                _objectsInError.Remove(sender);
            }
        }

        /// <summary>
        /// Called when a value in a Source binding element of a view have been changed.
        /// </summary>
        public void BindingSourceUpdated(object sender, DataTransferEventArgs e)
        {
            if (_objectsInError.Contains(sender))
            {
                _objectsInError.Remove(sender);
            }
        }
    }
}
