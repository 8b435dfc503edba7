using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.IO.Packaging;
using System.Windows.Media.Imaging;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Report;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet;
using Window = System.Windows.Window;
using Northwoods.GoXam;
using Northwoods.GoXam.Layout;
using System;
using System.Windows.Media;
using Color = System.Windows.Media.Color;
using Size = System.Windows.Size;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport
{
    /// <summary>
    ///     Reporting implementation.
    /// </summary>
    public class ReportRepository : ReportRepositoryBase
    {
        /// <summary>
        /// Number of event processing passes to wait until layout is up to date (used only to generate pdf)
        /// </summary>
        private const int TimeOut = 100;

        /// <summary>
        /// Whether the layout of the diagram is completed
        /// </summary>
        private bool _isLayoutCompleted = false;

        /// <summary>
        /// Get Grafcet Report Model
        /// </summary>
        /// <param name="pouData">model to convert</param>
        /// <param name="reportSize">report size</param>
        /// <returns>Report model</returns>
        public override ReportGrafcetDiagramData GetFbGrafcetDiagram(ProgramOrganizationUnits pouData, Size reportSize)
        {
            // The cast throws if the registered workspace controller is not a
            // ProgramWorkspacePresenter.
            ProgramWorkspacePresenter grafcetPresenterManager = (ProgramWorkspacePresenter)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            PouController pouController = PouController.Create(PouType.FB, pouData, null, true);
            
            var grafcetEditor = new GrafcetEditor
                                    {
                                        DoExport = true,
                                        GrafcetPresenterManager = grafcetPresenterManager,
                                        PouController = pouController
                                    };

            var reportGrafcetDiagramData = new ReportGrafcetDiagramData { Controller = pouController, GrafcetEditor = grafcetEditor };

            // GoXam - To do the export in a Viewbox
            // An internal variable is used because a GoDiagram can't be placed in many controls.
            Diagram diagram = grafcetEditor.GetDiagram();

            // add layout completed event handler 
            // used to know when the arrange of the diagram is completed (and so all the items
            // rendered) and can be exported
            diagram.LayoutCompleted += new System.EventHandler<DiagramEventArgs>(OnLayoutCompleted);

            // The handler is attached before the model is assigned, so a layout triggered by
            // setting the model still raises the completed flag.
            diagram.Model = grafcetEditor.GrafcetPresenter;
            diagram.Width = reportSize.Width;
            diagram.Height = reportSize.Height;
            diagram.GridVisible = false;
            // The background is opaque white so the exported bitmap has no transparent areas.
            diagram.Background = new SolidColorBrush(new Color { A = 255, R = 255, G = 255, B = 255 });
            
            // ViewBox arrange diagram view to make it fit inside
            var viewBox = new Viewbox { Child = diagram };
            viewBox.Measure(new Size(diagram.Width, diagram.Height));
            viewBox.Arrange(new Rect(0d, 0d, diagram.Width, diagram.Height));
            viewBox.UpdateLayout();

            // The cell size is read after the first layout pass, once the grid pattern has been
            // laid out.
            reportGrafcetDiagramData.CellSize = new Size(diagram.GridPattern.CellSize.Width, diagram.GridPattern.CellSize.Height);

            // Nodes not yet arranged have NaN bounds and are excluded so they cannot corrupt the
            // union below.
            var nodes = diagram.PartManager.Nodes.Where(n => !double.IsNaN(n.Bounds.Left) && !double.IsNaN(n.Bounds.Top) &&
                !double.IsNaN(n.Bounds.Height) && !double.IsNaN(n.Bounds.Width)).ToList();

            // adjust height in case bounds are not the exact values of the grafcet size
            if (nodes.Count > 0)
            {
                // calculate bounds 
                Rect bounds = nodes[0].Bounds;
                foreach (var n in nodes)
                {
                    // Each node contributes one grid cell from its position, which keeps the
                    // bounds on whole cells even when the node bounds differ.
                    var nodeRect = new Rect(n.Position, reportGrafcetDiagramData.CellSize);
                    bounds.Union(nodeRect);
                }

                var links = diagram.PartManager.Links.ToList();
                foreach (var link in links)
                {
                    bounds.Union(link.Bounds);
                }

                // Add footnote
                // We chose to show it at the bottom left corner.
                const int footNoteWidth = 20;
                // The footnote area is placed in the 220-unit band containing the top of the
                // drawing. For example, a top of 500 gives band 2, so y = 440 + 180 = 620; any top
                // below 220 gives y = 180.
                double yPosition = Math.Floor(bounds.Y / 220d);

                double yPositionWithAdjustment = yPosition < 1 ? 0 : yPosition * 220d;

                bounds.Union(new Rect(bounds.X - footNoteWidth,
                                      yPositionWithAdjustment + 180d,
                                      footNoteWidth,
                                      40d));

                // Fixing the panel bounds to the union crops the exported image to the drawing
                // plus the footnote area.
                diagram.Panel.FixedBounds = bounds;
                diagram.Width = bounds.Width;
                diagram.Height = bounds.Height;

                diagram.Measure(bounds.Size);
                diagram.Arrange(new Rect(0d, 0d, bounds.Width, bounds.Height));

                // ViewBox arrange diagram view to make it fit inside
                viewBox.Measure(bounds.Size);
                viewBox.Arrange(new Rect(0d, 0d, bounds.Width, bounds.Height));
                viewBox.UpdateLayout();
            }

            // Waiting until layout is completed
            for (int i = 0; i < TimeOut; ++i)
            {
                // The loop stops after at most TimeOut passes even if layout never completes, in
                // which case the bitmap is made from whatever has been laid out.
                if (_isLayoutCompleted)
                {
                    break;
                }
                AsyncHelper.DoEvents();
            }

            // The flag is reset here so the next diagram waits for its own layout to complete.
            _isLayoutCompleted = false;

            // the rendering is set in a try catch to handle out of memory exception
            try
            {
                // On OutOfMemoryException the image buffer stays null; callers must handle a
                // missing image.
                reportGrafcetDiagramData.ImageBuffer = diagram.Panel.MakeBitmap() as RenderTargetBitmap;
            }
            catch (OutOfMemoryException)
            {
                // do nothing
            }

            return reportGrafcetDiagramData;
        }

        /// <summary>
        /// Release Grafcet diagram.
        /// </summary>
        /// <param name="data">object to release.</param>
        public override void ReleaseReportGrafcetDiagramData(ReportGrafcetDiagramData data)
        {
            GrafcetEditor grafcet = data.GrafcetEditor as GrafcetEditor;
            if (grafcet != null && grafcet.GrafcetPresenter != null)
            {
                // Unsubscribing releases presenter event handlers so the editor created for the
                // export can be collected.
                grafcet.GrafcetPresenter.UnsubscribeEvent();
            }
        }

        /// <summary>
        /// Event layout completed
        /// </summary>
        /// <param name="sender">the diagram</param>
        /// <param name="args">event arguments</param>
        private void OnLayoutCompleted(object sender, EventArgs args)
        { 
            Diagram diagram = sender as Diagram;
            if (diagram != null)
            {
                // The handler detaches itself, so only the first layout completion is counted.
                diagram.LayoutCompleted -= new System.EventHandler<DiagramEventArgs>(OnLayoutCompleted);
            }
          
            _isLayoutCompleted = true;
        }
    }
}
