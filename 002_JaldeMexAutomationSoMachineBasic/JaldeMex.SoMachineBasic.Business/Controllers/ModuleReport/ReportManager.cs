using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Report;
using JaldeMex.Automation.SoMachineBasic.ReportTool;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport
{
    /// <summary>
    /// Makes the project report, whole or the bill of materials only.
    /// </summary>
    public class ReportManager
    {
        private static readonly ReportManager _instance = new ReportManager();

        private ReportManager()
        {
            SubReports = new ObservableCollection<SubReport>(new[] { "Project", "Bill of materials", "Tasks", "Program", "Grafcet", "Display" }
                .Select(title => new SubReport { DefaultTitle = title, DataSelection = new ObservableCollection<string> { title } }));
        }

        public static ReportManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The parts of the report, one per section, that the user includes or leaves out.
        /// </summary>
        public ObservableCollection<SubReport> SubReports { get; private set; }

        /// <summary>
        /// The report of the sections whose sub-report is activated, or the bill of materials only.
        /// </summary>
        public SombReport CreateReport(ReportRepositoryBase repository, bool bomOnly)
        {
            var sections = bomOnly ? new[] { repository.GetBillOfMaterials() }
                : repository.GetSections().Where(s => SubReports.Any(r => r.IsActivated && r.DefaultTitle == s.Title)).ToArray();
            return new SombReport(sections) { Bookmark = repository.Project.Name };
        }
    }
}
