using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace JaldeMex.Automation.SoMachineBasic.ReportTool
{
    /// <summary>
    /// The project report: a title page, then one chapter per section, each a bookmark of the
    /// document; the detail band holds a label per line (the section's title, then its lines).
    /// </summary>
    public class SombReport : XtraReport
    {
        public SombReport(IEnumerable<ReportSection> sections)
        {
            Sections = sections.ToList();
            var detail = new DetailBand();
            foreach (var section in Sections)
            {
                detail.Controls.Add(new XRLabel { Text = section.Title });
                foreach (var line in section.Lines)
                {
                    detail.Controls.Add(new XRLabel { Text = line });
                }
            }

            Bands.Add(detail);
        }

        public IList<ReportSection> Sections { get; private set; }

        /// <summary>
        /// Builds the document: under the root bookmark, a bookmark per section on its own page.
        /// </summary>
        public override void CreateDocument(bool buildPagesInBackground)
        {
            base.CreateDocument(buildPagesInBackground);
            var root = PrintingSystemBase.Document.BookmarkNodes.FirstOrDefault();
            for (int i = 0; i < Sections.Count; i++)
            {
                var node = new BookmarkNode(Sections[i].Title, i + 1, "0," + i);
                if (root != null)
                {
                    root.Add(node);
                }
            }
            OnAfterPrint(System.EventArgs.Empty);
        }
    }
}
