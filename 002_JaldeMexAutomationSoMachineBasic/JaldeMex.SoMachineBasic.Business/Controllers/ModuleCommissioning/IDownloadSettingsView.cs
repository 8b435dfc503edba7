using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning
{
    public interface IDownloadSettingsView : ICommonView
    {
        /// <summary>
        /// Asks the owner of the popup to close it.
        /// </summary>
        void NotifyClosePopup();
    }
}
