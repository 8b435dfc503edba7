// Stands in for DevExpress.Xpf.Printing's report preview model, document map and DocumentViewer (plain stand-in: no page rendering).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Printing
{
    public class DocumentMapTreeViewNode
    {
        public DocumentMapTreeViewNode(BookmarkNode bookmark)
        {
            Text = bookmark.Text;
            PageIndex = bookmark.PageIndex;
            Indices = bookmark.Indices;
            Nodes = bookmark.Nodes.Select(n => new DocumentMapTreeViewNode(n)).ToList();
        }

        internal DocumentMapTreeViewNode(IEnumerable<DocumentMapTreeViewNode> nodes)
        {
            Nodes = nodes.ToList();
        }

        public string Text { get; private set; }

        public int PageIndex { get; private set; }

        public string Indices { get; private set; }

        public IList<DocumentMapTreeViewNode> Nodes { get; private set; }
    }

    public class XtraReportPreviewModel : IDisposable
    {
        public XtraReportPreviewModel()
        {
            Zoom = 100;
            CurrentPageNumber = 1;
        }

        public XtraReportPreviewModel(XtraReport report)
            : this()
        {
            Report = report;
        }

        public XtraReport Report { get; set; }

        public double Zoom { get; set; }

        public int CurrentPageNumber { get; set; }

        public bool IsCreating { get; protected set; }

        public bool IsLoading { get; protected set; }

        public bool IsDocumentMapVisible { get; set; }

        public DocumentMapTreeViewNode DocumentMapSelectedNode { get; set; }

        public DocumentMapTreeViewNode DocumentMapRootNode
        {
            get
            {
                return Report == null ? null
                    : new DocumentMapTreeViewNode(Report.PrintingSystemBase.Document.BookmarkNodes.Select(n => new DocumentMapTreeViewNode(n)));
            }
        }

        public void SetZoom(double zoom)
        {
            Zoom = zoom;
        }

        public void PrintDialog()
        {
            if (new PrintDialog().ShowDialog() == true && Report != null)
            {
                Report.OnAfterPrint(EventArgs.Empty);
            }
        }

        public void Dispose()
        {
            Report = null;
        }
    }

    public class DocumentViewer : Control
    {
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.Register("Model", typeof(object), typeof(DocumentViewer));

        public object Model
        {
            get { return GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }
    }
}
