using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.MemoryManagement
{
    public interface IMemoryManagementView : ICommonView
    {
        string GetFolder();

        string GetSourceFile(string filter);

        string GetFirmwareFile();

        /// <summary>
        /// Shows the controller's ResultsReport for the file just handled.
        /// </summary>
        void ShowReport(string file = "");

        void CloseView();
    }
}
