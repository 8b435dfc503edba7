using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels
{
    /// <summary>
    /// Presenter for a device editor; it has no apply, cancel, copy or paste commands, so the view
    /// gets null for each.
    /// </summary>
    public class DevicePresenter : DeviceController, IPresenterConfiguration
    {
        /// <summary>
        /// All state and behaviour come from the base controller.
        /// </summary>
        public DevicePresenter(PlcViewModel plcViewModel, DeviceObject device, ConfigurationViewType configurationViewType)
            : base(plcViewModel, device, configurationViewType) { }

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
        /// Binding events are ignored for this editor.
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
