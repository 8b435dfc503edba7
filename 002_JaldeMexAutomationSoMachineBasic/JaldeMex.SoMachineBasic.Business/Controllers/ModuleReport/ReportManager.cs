using System.Linq;
using JaldeMex.Automation.SoMachineBasic.ReportTool;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport
{
    /// <summary>
    /// Makes the project report, whole or the bill of materials only.
    /// </summary>
    public class ReportManager
    {
        private static readonly ReportManager _instance = new ReportManager();

        public static ReportManager Instance
        {
            get { return _instance; }
        }

        public SombReport CreateReport(ReportRepositoryBase repository, bool bomOnly)
        {
            var sections = bomOnly ? new[] { repository.GetBillOfMaterials() } : repository.GetSections().ToArray();
            return new SombReport(sections) { Bookmark = repository.Project.Name };
        }
    }
}
