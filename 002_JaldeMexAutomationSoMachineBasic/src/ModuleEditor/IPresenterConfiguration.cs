/*
 * Presenter contract for a configuration view. Apply, cancel, copy and paste are WPF commands, and
 * the selected address is a string. Three handlers match the WPF binding validation-error,
 * target-updated and source-updated event signatures.
 */
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor
{
    public interface IPresenterConfiguration
    {
        ICommand ApplyAllCommand { get; }
        ICommand CancelAllCommand { get; }
        string GetSelectedAddress { get; }
        ICommand CopyConfigurationCommand { get; }
        ICommand PasteConfigurationCommand { get; }
        
        void ValidationError(object sender, ValidationErrorEventArgs e);
        void BindingTargetUpdated(object sender, DataTransferEventArgs e);
        void BindingSourceUpdated(object sender, DataTransferEventArgs e);
    }
}
