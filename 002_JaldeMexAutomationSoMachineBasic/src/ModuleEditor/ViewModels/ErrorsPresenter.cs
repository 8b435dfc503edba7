using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels
{
    /// <summary>
    /// Presenter for the errors view; it is read-only, so every command and the selected address
    /// are null.
    /// </summary>
    public class ErrorsPresenter : ErrorsController, IPresenterConfiguration
    {
        /// <summary>
        /// All content comes from the base controller built on the PLC view model.
        /// </summary>
        public ErrorsPresenter(PlcViewModel plcViewModel) : base(plcViewModel) { Title = Resources.LocalizationResources.titleConfHwError; }

        /// <summary>
        /// The Command used to Apply any current configuration change.
        /// </summary>
        public ICommand ApplyAllCommand { get { return null; } }

        /// <summary>
        /// The Command used to Cancel.
        /// </summary>
        public ICommand CancelAllCommand { get { return null; } }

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
        public string GetSelectedAddress { get { return null; } }

        /// <summary>
        /// Binding events are ignored for this view.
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
