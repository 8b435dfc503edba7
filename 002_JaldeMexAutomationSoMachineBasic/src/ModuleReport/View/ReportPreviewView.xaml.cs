/*
 * Hosts a DevExpress document viewer whose DataContext is a ReportPreviewPresenter built around
 * that viewer. The constructor shows a wait cursor, creates the presenter and raises the static
 * AlreadyCreated flag. Dispose tears down the viewer's report model, its binding and the
 * presenter, then clears the flag under the shared static lock. A sub-report click swaps in a new
 * presenter that keeps the BOM-only mode. A tree mouse-down walks up from the clicked element to
 * its TreeViewItem and hands that item's bookmark node to the presenter.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Printing;
using DocumentViewer = DevExpress.Xpf.Printing.DocumentViewer;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.ViewModels;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input;


namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.View
{
    /// <summary>
    /// Interaction logic for ReportPreviewView.xaml
    /// </summary>
    public partial class ReportPreviewView : UserControl, IDisposable
    {
        /// <summary>
        /// Shared by every instance; Dispose takes it while clearing AlreadyCreated.
        /// </summary>
        public static object Lock = new object();

        private bool _disposed;
        /// <summary>
        /// Static, so one flag spans all instances: any constructor sets it true and any Dispose
        /// sets it false.
        /// </summary>
        public static bool AlreadyCreated { get; set; }
        public ReportPreviewView(bool bomOnly = false)
        {
            InitializeComponent();

            // Display wait cursor for Documents preview.
            SECursor.OverrideCursor = Cursors.Wait;

            // The presenter is given the viewer itself; bomOnly is read back later as IsBom when
            // the presenter is rebuilt.
            DataContext = new ReportPreviewPresenter(DocViewer, bomOnly);
            AlreadyCreated = true;
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            // Two full collections around the finalizer wait let objects released by
            // Dispose(bool), and anything their finalizers free, be reclaimed before Dispose
            // returns.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        protected virtual void Dispose(bool disposing)
        {
            // The _disposed guard turns a second Dispose call into a no-op.
            if (!_disposed)
            {
                // Only the viewer teardown depends on disposing; the presenter disposal and the
                // flag reset below run either way.
                if (disposing)
                {
                    // Prevent overflow
                    if (DocViewer.Model is XtraReportPreviewModel)
                    {
                        (DocViewer.Model as XtraReportPreviewModel).Dispose();
                    }

                    // Detach binding
                    BindingOperations.ClearBinding(DocViewer, DocumentViewer.ModelProperty);
                    DocViewer.DataContext = null;
                    // With DocViewer nulled, this view no longer holds a reference to the viewer.
                    DocViewer = null;
                }

                // Free any other resources.
                if (DataContext is IDisposable)
                {
                    (DataContext as IDisposable).Dispose();
                    DataContext = null;
                }

                lock (Lock)
                {
                    AlreadyCreated = false;
                }

                _disposed = true;
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// A sub-report checked or unchecked (the report manager has taken it): the preview is
        /// built again with the chosen sub-reports.
        /// </summary>
        private void OnSubReportClick(object sender, RoutedEventArgs e)
        {
            var presenter = DataContext as ReportPreviewPresenter;
            if (presenter != null)
            {
                // The new presenter is created before the old one is disposed, so DataContext
                // never refers to a disposed presenter, and IsBom carries the BOM-only mode over.
                DataContext = new ReportPreviewPresenter(DocViewer, presenter.IsBom);
                presenter.Dispose();
            }
        }

        private void OnTreeViewPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var treeviewItem = GetTreeViewItemClicked((FrameworkElement)e.OriginalSource, treeView);
            if (treeviewItem == null)
                return;
            // Items whose data is not a BookmarkItemViewModel are ignored.
            var node = treeviewItem.DataContext as BookmarkItemViewModel;
            if (node != null)
            {
                var reportViewModel = DataContext as ReportPreviewPresenter;
                if (reportViewModel != null)
                    reportViewModel.SelectedBookmarkNode = node;
            }
        }

        private static TreeViewItem GetTreeViewItemClicked(UIElement sender, UIElement treeView)
        {
            // The clicked element's top-left corner is mapped into tree coordinates and hit-tested
            // there, so the result is whatever lies at that corner rather than under the pointer.
            Point p = sender.TranslatePoint(new Point(0, 0), treeView);
            var element = treeView.InputHitTest(p) as DependencyObject;
            // Climbs the visual tree until a TreeViewItem or the root is reached; null means the
            // click was outside every item.
            while (element != null && !(element is TreeViewItem))
                element = VisualTreeHelper.GetParent(element);
            return element as TreeViewItem;
        }
        #endregion
    }
}
