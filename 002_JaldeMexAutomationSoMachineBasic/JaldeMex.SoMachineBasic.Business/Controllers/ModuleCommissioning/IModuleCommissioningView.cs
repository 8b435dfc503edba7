/*
 * Declares what the commissioning controller needs from its view: taking focus, opening and
 * closing popups for a network controller's address, a modem's serial line and the download
 * options, and showing the differences between two projects.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning
{
    /// <summary>
    /// The commissioning view: its popups for address, modem and download settings.
    /// </summary>
    public interface IModuleCommissioningView : ICommonView
    {
        void SetFocus();

        /// <summary>
        /// Receives the controller whose EditCommunication writes this device's address settings.
        /// </summary>
        void DisplayIpAddressConfiguration(NetManageController netManageController, NetworkCpuViewModel device);

        void DisplaySerialLineConfiguration(ModemCpuViewModel modemCpuViewModel);

        void CloseSerialLineConfigurationWindow();

        void ShowDownloadSettingsWindow(bool isConnected, bool canResetMemories, bool canSelectMetadata);

        void CloseDownloadSettingsWindow();

        void DisplayPcAndPlcDifferences(ProjectDescriptor project1, ProjectDescriptor project2);
    }
}
