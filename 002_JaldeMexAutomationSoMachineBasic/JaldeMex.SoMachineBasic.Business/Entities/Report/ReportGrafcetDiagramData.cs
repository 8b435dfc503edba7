using System.Windows;
using System.Windows.Media.Imaging;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// The picture of a Grafcet chart for the project report, with the controller and the editor
    /// that drew it (kept until the report releases them).
    /// </summary>
    public class ReportGrafcetDiagramData
    {
        public PouController Controller { get; set; }

        /// <summary>The editor view that drew the chart; null when none did.</summary>
        public object GrafcetEditor { get; set; }

        /// <summary>The size of one cell of the chart's grid.</summary>
        public Size CellSize { get; set; }

        /// <summary>The picture of the chart; null when it could not be drawn.</summary>
        public RenderTargetBitmap ImageBuffer { get; set; }
    }
}
