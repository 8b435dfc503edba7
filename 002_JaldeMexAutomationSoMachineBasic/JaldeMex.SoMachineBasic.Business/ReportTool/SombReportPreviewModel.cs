using DevExpress.Xpf.Printing;

namespace JaldeMex.Automation.SoMachineBasic.ReportTool
{
    /// <summary>
    /// The preview model of a project report.
    /// </summary>
    public class SombReportPreviewModel : XtraReportPreviewModel
    {
        public SombReportPreviewModel(SombReport report)
            : base(report)
        {
        }
    }
}
