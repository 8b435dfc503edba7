using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree
{
    /// <summary>
    /// The scanned device an editor now shows.
    /// </summary>
    public class CurrentConfigurationItemUpdateEventArgs
    {
        public IoScannerDeviceViewModel SelectedDeviceEntityViewModel { get; set; }
    }
}
