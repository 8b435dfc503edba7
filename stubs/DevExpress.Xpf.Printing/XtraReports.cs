// Stands in for DevExpress.XtraReports.UI's XtraReport, ReportUnit, the bands (Band, DetailBand) and the labels
// (XRControl, XRLabel) they hold (plain stand-in: no report layout engine; the PDF shows the labels' texts one under the other).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.XtraReports.UI
{
    public enum ReportUnit
    {
        HundredthsOfAnInch,
        TenthsOfAMillimeter,
        Pixels
    }

    public class XtraReport : IDisposable
    {
        private readonly PrintingSystem _printingSystem = new PrintingSystem();
        private readonly BandCollection _bands = new BandCollection();

        public XtraReport()
        {
            ReportUnit = ReportUnit.HundredthsOfAnInch;
            PageWidth = 850;
            PageHeight = 1100;
        }

        public event EventHandler AfterPrint;

        public BandCollection Bands
        {
            get { return _bands; }
        }

        public string Bookmark { get; set; }

        public int PageWidth { get; set; }

        public int PageHeight { get; set; }

        public bool Landscape { get; set; }

        public ReportUnit ReportUnit { get; set; }

        public PrintingSystem PrintingSystem
        {
            get { return _printingSystem; }
        }

        public PrintingSystemBase PrintingSystemBase
        {
            get { return _printingSystem; }
        }

        /// <summary>
        /// buildPagesInBackground is ignored: the document is reset at once on the calling thread,
        /// and no pages are laid out from the bands.
        /// </summary>
        public virtual void CreateDocument(bool buildPagesInBackground)
        {
            _printingSystem.Document.Reset(Bookmark);
        }

        /// <summary>
        /// PageWidth, PageHeight, Landscape and ReportUnit play no part: the output is always one
        /// 612 by 792 point page, with the bookmark first and then each control's text on its own
        /// 14-point line, from 72,720 downward, with no band layout.
        /// </summary>
        public void ExportToPdf(string path)
        {
            StringBuilder content = new StringBuilder("BT /F1 12 Tf 14 TL 72 720 Td");
            List<string> lines = new List<string> { Bookmark };
            foreach (Band band in _bands)
            {
                foreach (XRControl control in band.Controls)
                {
                    lines.Add(control.Text);
                }
            }

            foreach (string line in lines)
            {
                string text = (line ?? string.Empty).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
                content.Append(" (").Append(text).Append(") Tj T*");
            }
            content.Append(" ET");
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
            };
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            int[] offsets = new int[objects.Length];
            for (int i = 0; i < objects.Length; i++)
            {
                offsets[i] = pdf.Length;
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
            {
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            File.WriteAllText(path, pdf.ToString(), Encoding.ASCII);
        }

        protected internal void OnAfterPrint(EventArgs e)
        {
            EventHandler handler = AfterPrint;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public void Dispose()
        {
            _printingSystem.Dispose();
        }
    }

    public class BandCollection : System.Collections.ObjectModel.Collection<Band>
    {
    }

    public class XRControlCollection : System.Collections.ObjectModel.Collection<XRControl>
    {
    }

    public abstract class Band
    {
        private readonly XRControlCollection _controls = new XRControlCollection();

        public XRControlCollection Controls
        {
            get { return _controls; }
        }
    }

    public class DetailBand : Band
    {
    }

    public class XRControl
    {
        public virtual string Text { get; set; }
    }

    public class XRLabel : XRControl
    {
    }
}
