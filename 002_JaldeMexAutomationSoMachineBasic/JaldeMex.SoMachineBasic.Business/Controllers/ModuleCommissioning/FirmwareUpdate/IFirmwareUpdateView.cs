using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.FirmwareUpdate
{
    public interface IFirmwareUpdateView : ICommonView
    {
        /// <summary>
        /// The firmware file the user picks, or null.
        /// </summary>
        string GetPathFileToOpen();
    }
}
