/*
 * Runs a report preview: it builds a report through ReportManager using the bomOnly flag, wraps it
 * in a preview model, and keeps zoom, a bookmark tree, PDF export and printing tied to that
 * report. The constructor subscribes to the report's AfterPrint and the viewer's SizeChanged
 * before the document is created. AfterPrint rebuilds BookmarkNodes from the generated document,
 * and each SizeChanged recomputes the zoom. Setting SelectedBookmarkNode moves the preview to the
 * matching document map node, or to its page. Dispose removes both subscriptions and disposes the
 * preview model, the report and their printing systems.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Files;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.ReportTool;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.ViewModels;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraPrinting;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport
{
    public class ReportPreviewPresenter : ViewModelBase, IDisposable
    {
        #region Members

        private ICommand _exportPdfCommand;
		private ICommand _printCommand;

        private ObservableCollection<ViewModels.BookmarkItemViewModel> _bookmarkNodes;
        private ViewModels.BookmarkItemViewModel _selectedBookmarkNode;
        private DocumentViewer _docViewer;
        /// <summary>
        /// True until the first SizeChanged, which fits the page to the viewer. Every later resize
        /// scales the current zoom in proportion instead.
        /// </summary>
        private bool _firstZoom = true;
        private readonly bool _isBom;
        private bool _isDisposed;
        #endregion

        #region Public Properties
        public ICommand ExportPdfCommand
        {
            get
            {
                // Created lazily on first access. The command is enabled only while
                // ExportPdfCanExecute holds.
                return _exportPdfCommand ?? (_exportPdfCommand = new RelayCommand(ExportPdfExecute, ExportPdfCanExecute));
            }
        }

        public ICommand PrintCommand
        {
            get
            {
                return _printCommand ?? (_printCommand = new RelayCommand(PrintExecute));
            }
        }

        public bool IsBom { get { return _isBom; } }

        public XtraReportPreviewModel PreviewModel { get; set; }

        public double PreviewWidth { get; set; }

        public double PreviewHeight { get; set; }

        public SombReport Report { get; set; }

        public string ProjectName { get; set; }

        public bool IsDirty
        {
            // Always false; nothing in the preview is ever reported as unsaved.
            get { return false; }
        }

        public string HelpId { get; set; }

        public ObservableCollection<ViewModels.BookmarkItemViewModel> BookmarkNodes { get { return _bookmarkNodes; } }

        public ViewModels.BookmarkItemViewModel SelectedBookmarkNode
        {
            get
            {
                return _selectedBookmarkNode;
            }
            set
            {
                _selectedBookmarkNode = value;
                // The value is always stored. The preview only moves when a node is given and the
                // document map already has a root with children.
                if(_selectedBookmarkNode != null && PreviewModel.DocumentMapRootNode != null && PreviewModel.DocumentMapRootNode.Nodes != null)
                {
                    // A matching document map node takes priority. If one is found, the preview
                    // selects it and the page fallback below is skipped.
                    DocumentMapTreeViewNode selectedNode = GetSelectedNode(PreviewModel.DocumentMapRootNode.Nodes);
                    if(selectedNode != null)
                    {
                        PreviewModel.DocumentMapSelectedNode = selectedNode;
                        return;
                    }
                    // PageIndex is zero-based and CurrentPageNumber is one-based, so PageIndex 0
                    // shows page 1.
                    PreviewModel.CurrentPageNumber = _selectedBookmarkNode.PageIndex + 1;    // Sometimes, tree node cannot be found on the current report, so we still define the index page for the selection
                }
            }
        }
        #endregion

        #region Constructor
        public ReportPreviewPresenter(DocumentViewer docViewer, bool bomOnly = false)
        {
            // Created before anything else, so BookmarkNodes is never null until Dispose.
            _bookmarkNodes = new ObservableCollection<ViewModels.BookmarkItemViewModel>();

            HelpId = bomOnly ? "ReportPreviewBom" : "ReportPreview";
            _isBom = bomOnly;
            ProjectName = SoMachineBasicContext.Instance.CurrentProject.Name;

            var rep = new ReportRepository();
            Report = ReportManager.Instance.CreateReport(rep, bomOnly);

            Report.Bookmark = ProjectName;
            // Subscribed before CreateDocument runs below, so the bookmark tree can be built from
            // the generated document.
            Report.AfterPrint += ReportOnAfterPrint;

            // Zoom
            _docViewer = docViewer;
            HelpProperty.SetSectionId(_docViewer, HelpId);
            _docViewer.SizeChanged += DocViewerOnSizeChanged;

            PreviewModel = new SombReportPreviewModel(Report) { IsDocumentMapVisible = false };
            // Runs last, after the report, its handler and the preview model all exist.
            PreviewModel.Report.CreateDocument(true);
        }
        #endregion

        #region Private Event Methods
        private void DocViewerOnSizeChanged(object sender, SizeChangedEventArgs args)
        {
            double zoom;
            if(_firstZoom)
            {
                int pageWidth = Report.PageWidth;
                int pageHeight = Report.PageHeight;
                if(Report.ReportUnit == ReportUnit.TenthsOfAMillimeter)
                {
                    // Converts tenths of a millimetre to hundredths of an inch. For example, a
                    // width of 2100 becomes (2100 / 25.4) * 10 = 826.7, which is truncated to 826.
                    pageWidth = (int)((pageWidth / 25.4) * 10);
                    pageHeight = (int)((pageHeight / 25.4) * 10);
                }
                else if(Report.ReportUnit == ReportUnit.Pixels)
                {
                    // Pixel units have no conversion here, so the first resize fails for such
                    // reports. Any other unit is used unchanged.
                    throw new InvalidOperationException();
                }

                // Fits the page height for portrait and the page width for landscape. For example,
                // a new height of 900 over a page height of 1169 gives floor(76.99) = 76, which
                // the next step lowers to 74.
                double max = !Report.Landscape ? Math.Floor((args.NewSize.Height / pageHeight) * 100) : Math.Floor((args.NewSize.Width / pageWidth) * 100);
                zoom = max;
                // Adapt 
                zoom -= 2;
                _firstZoom = false;
            }
            else
            {
                // Scales the current zoom by the resize ratio. For example, a portrait height
                // growing from 600 to 900 at zoom 50 gives 75. PreviousSize is only used here,
                // after the first call has already been handled.
                zoom = !Report.Landscape ? (args.NewSize.Height * PreviewModel.Zoom) / args.PreviousSize.Height : (args.NewSize.Width * PreviewModel.Zoom) / args.PreviousSize.Width;
            }
            PreviewModel.SetZoom(zoom);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Depth-first search for a node whose Indices (compared with ==) and PageIndex both equal
        /// the selected bookmark's. Nodes on later pages are skipped together with their whole
        /// subtree. Returns null when nothing matches.
        /// </summary>
        private DocumentMapTreeViewNode GetSelectedNode(IEnumerable<DocumentMapTreeViewNode> nodes)
        {
            foreach(var node in nodes.Where(n => n.PageIndex <= _selectedBookmarkNode.PageIndex))
            {
                if(node.Indices == _selectedBookmarkNode.Indices && node.PageIndex == _selectedBookmarkNode.PageIndex)
                {
                    return node;
                }
                if(node.Nodes.Count > 0)
                {
                    DocumentMapTreeViewNode subNode = GetSelectedNode(node.Nodes);
                    if(subNode != null)
                    {
                        return subNode;
                    }
                }
            }
            return null;
        }

        private void RefreshBookMarkNodes()
        {
            // Clears the tree first, so each rebuild replaces it instead of appending.
            _bookmarkNodes.Clear();
            // Report
            var reportNode = new BookmarkItemViewModel(ProjectName, 0);
            // TOC Node
            if (PreviewModel.Report.PrintingSystemBase.Document.BookmarkNodes.Count > 0)
            {
                // A table of contents entry, pointing at page index 1, is added only when the
                // document has at least one bookmark.
                var indexNode = new BookmarkItemViewModel(LocalizationResources.TOCTitle, 1);
                reportNode.AddChild(indexNode);
            }
            reportNode.AddChildren(PreviewModel.Report.PrintingSystemBase.Document.BookmarkNodes);
            // The collection always ends up holding one root node, named after the project and
            // pointing at page index 0.
            _bookmarkNodes.Add(reportNode);
        }
		#endregion

		#region Events Handlers
        private void ReportOnAfterPrint(object sender, EventArgs eventArgs)
        {
            RefreshBookMarkNodes();
            // Clears any cursor override once the document is ready.
            SECursor.OverrideCursor = null;
        }
		#endregion

        #region Helper Methods
        /// <summary>
        /// Gets the sectionId attribute of a control.
        /// </summary>
        /// <param name="control"></param>
        /// <returns>the sectionId</returns>
        public static string GetSectionId(FrameworkElement control)
        {
            // Returns a section only when the control's DataContext is a DocumentViewer, and an
            // empty string otherwise.
            if (control.DataContext is DocumentViewer)
                return HelpProperty.GetSectionForControl(control.DataContext);
            return string.Empty;
        }

        private bool ExportPdfCanExecute()
        {
            // Export stays disabled while the preview model is creating or loading the document.
            return Report != null && !PreviewModel.IsCreating && !PreviewModel.IsLoading;
        }
        /// <summary>
        /// The report is exported to PDF. A save dialog allows the user to choose the save location for
        /// the PDF before it is exported.
        /// </summary>
        private void ExportPdfExecute()
        {
            var popup = _docViewer.FindVisualAncestor<PopupWindows>();
            // The popup header cannot close the window during the export. The finally block turns
            // this back on on every path.
            popup.AllowHeaderClosing = false;

            try
            {
                if (Report != null)
                {
                    var projectName = SoMachineBasicContext.Instance.CurrentProject.Name;
                    // Removes ".smbp" and then every remaining dot. For example, "Line.A.smbp"
                    // becomes "LineA"; a null or empty name becomes "".
                    projectName = string.IsNullOrEmpty(projectName) ? "" : projectName.Replace(".smbp", "").Replace(".", "");

                    // Open a dialog to choose the export location of the PDF file
                    var sfd = new SaveFileDialog
                    {
                        CheckFileExists = false,
                        CheckPathExists = true,
                        FileName = projectName,
                        Filter = LocalizationResources.PdfFiles + "|*.pdf"
                    };

                    var response = sfd.ShowDialog();
                    // Nothing is exported if the dialog is cancelled or returns an empty file
                    // name.
                    if(response.HasValue && response.Value && !string.IsNullOrEmpty(sfd.FileName))
                    {
                        var fi = new FileInfo(sfd.FileName);
                        if(fi.Directory != null && !fi.Directory.Exists)
                        {
                            // Creates a missing target folder, so a path typed into the dialog can
                            // still be saved.
                            fi.Directory.Create();
                        }
                        if (fi.Exists)
                        {
                            // An existing file is overwritten only if FileHelper reports it
                            // writable; otherwise the user sees the cannot-save message.
                            var isWritable = FileHelper.IsWritable(fi.FullName);
                            if (isWritable)
                            {
                                Report.ExportToPdf(sfd.FileName);
                            }
                            else
                            {
                                DialogBoxHelper.Display(LocalizationResources.ImpossibleSaveFileMessage, LocalizationResources.ImpossibleSaveFileTitle);
                            }
                        }
                        else
                        {
                            Report.ExportToPdf(sfd.FileName);
                        }
                    }
                }
            }
            catch(NullReferenceException)
            {
                // NullReferenceException, IOException and any other exception all show the same
                // cannot-save message, and none of them is rethrown.
                DialogBoxHelper.Display(LocalizationResources.ImpossibleSaveFileMessage, LocalizationResources.ImpossibleSaveFileTitle);

            }
            catch(IOException)
            {
                DialogBoxHelper.Display(LocalizationResources.ImpossibleSaveFileMessage, LocalizationResources.ImpossibleSaveFileTitle);

            }
            catch(Exception)
            {
                DialogBoxHelper.Display(LocalizationResources.ImpossibleSaveFileMessage, LocalizationResources.ImpossibleSaveFileTitle);
                
            }
            finally
            {
                popup.AllowHeaderClosing = true;
            }
        }

        /// <summary>
        /// Prints the report using a print dialog.
        /// </summary>
        private void PrintExecute()
        {
            // Does nothing if the preview model is null, for example after Dispose.
            if (PreviewModel != null)
                PreviewModel.PrintDialog();
        }
        #endregion

        #region IDispose implementation
        public void Dispose()
        {
            Dispose(true);
            // Cleanup is complete here, so no finalizer needs to run.
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            // Makes a second Dispose a no-op. Calling it with false does nothing, and the flag
            // stays unset in that case.
            if (!_isDisposed)
            {
                if (disposing)
                {
                    _selectedBookmarkNode = null;
                    _bookmarkNodes.Clear();
                    _bookmarkNodes = null;
                    // Unsubscribed before the viewer reference is dropped, so a late resize cannot
                    // reach a disposed report.
                    _docViewer.SizeChanged -= DocViewerOnSizeChanged;
                    _docViewer = null;
                    // The printing system is disposed before the report that owns it, and the same
                    // order is used again for Report below.
                    PreviewModel.Report.PrintingSystemBase.Dispose();

                    PreviewModel.Report.Dispose();
                    PreviewModel.Report = null;
                    PreviewModel.Dispose();
                    PreviewModel = null;

                    // Removes the AfterPrint handler before the report is disposed and the field
                    // is cleared.
                    Report.AfterPrint -= ReportOnAfterPrint;
                    Report.PrintingSystem.Dispose();
                    Report.Dispose();
                    Report = null;

                    _isDisposed = true;
                }
            }
        }
        #endregion
    }
}
