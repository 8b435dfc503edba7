using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Report;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.ReportTool;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport
{
    /// <summary>
    /// Where a report takes its content from: the sections of the current project. The
    /// application's repository adds the pictures that need the views (Grafcet diagrams).
    /// </summary>
    public abstract class ReportRepositoryBase
    {
        /// <summary>
        /// The size a Grafcet chart is drawn at for the report (an A4 page in device units).
        /// </summary>
        public static readonly Size GrafcetReportSize = new Size(794, 1123);

        public virtual ProjectDescriptor Project
        {
            get { return SoMachineBasicContext.Instance.CurrentProject; }
        }

        /// <summary>
        /// The bill of materials: the controller of the project, its cartridges and its expansion
        /// modules, by reference.
        /// </summary>
        public virtual ReportSection GetBillOfMaterials()
        {
            var plc = Project.HardwareConfiguration.Plc;
            var lines = new List<string> { "Controller: " + Project.HardwareConfiguration.ControllerReference };
            lines.AddRange(new[] { plc.Cartridge1, plc.Cartridge2 }.Where(c => c != null).Select(c => "Cartridge: " + c.Reference));
            lines.AddRange(plc.Extensions.Select(m => "Expansion module: " + m.Reference));
            return new ReportSection("Bill of materials", lines);
        }

        public virtual IEnumerable<ReportSection> GetSections()
        {
            var project = Project;
            var software = project.SoftwareConfiguration;
            var informations = project.GlobalProperties.ProjectInformations;
            yield return new ReportSection("Project", new[]
            {
                Resources.LocalizationResources.lblProjectName + ": " + project.Name, Resources.LocalizationResources.lblFunctionalLevel + ": " + project.ManagementLevel,
                "Author: " + informations.Author, Resources.LocalizationResources.labelCompanyName + ": " + informations.Company,
                "Address: " + informations.CompanyAddress, Resources.LocalizationResources.labelDescription + ": " + informations.Description,
                "Version: " + informations.Version
            });
            yield return GetBillOfMaterials();
            yield return new ReportSection("Tasks", new[] { software.MastTask, software.FastTask }.Concat(software.EventTasks).Select(t =>
                string.Format(CultureInfo.InvariantCulture, "{0}: {1}, period {2} ms, watchdog {3} ms", t.Name, t.ScanMode, t.Period, t.WatchdogPeriod)));
            var program = new List<string>();
            foreach (var pou in software.Pous)
            {
                program.Add(string.Format(CultureInfo.InvariantCulture, "{0} ({1})", pou.Name, StringEnum.FirstName(pou.PouType)));
                var rungs = pou is IlLadderPou ? ((IlLadderPou)pou).RungEntities.OrderBy(r => r.RungIndex) : Enumerable.Empty<RungEntity>();
                foreach (var rung in rungs)
                {
                    program.Add("  " + rung.Name + (string.IsNullOrEmpty(rung.Comment) ? string.Empty : " - " + rung.Comment));
                    program.AddRange(rung.InstructionLines.Select(l => "    " + l.InstructionLine));
                }
            }
            yield return new ReportSection("Program", program);
            var charts = software.Pous.OfType<GrafcetPou>().ToList();
            if (charts.Count > 0)
            {
                yield return GetGrafcetSection(charts);
            }
            yield return new ReportSection("Display", project.DisplayConfiguration.Pages.Select(p =>
                string.Format(CultureInfo.InvariantCulture, "{0} ({1}), {2} elements", p.Name, p.Template, p.Elements.Count)));
        }

        /// <summary>
        /// A line per chart: the size of its picture, drawn and released one chart at a time.
        /// </summary>
        private ReportSection GetGrafcetSection(IEnumerable<GrafcetPou> charts)
        {
            var lines = new List<string>();
            foreach (var pou in charts)
            {
                var chart = GetFbGrafcetDiagram(pou, GrafcetReportSize);
                lines.Add(chart.ImageBuffer == null
                    ? pou.Name + ": no picture"
                    : string.Format(CultureInfo.InvariantCulture, "{0}: picture {1} x {2}", pou.Name, chart.ImageBuffer.PixelWidth, chart.ImageBuffer.PixelHeight));
                ReleaseReportGrafcetDiagramData(chart);
            }
            return new ReportSection("Grafcet", lines);
        }

        /// <summary>
        /// The Grafcet chart of a POU for the report. Without a view to draw it, the data holds
        /// the chart's own locked controller and no picture; the application's repository draws it.
        /// </summary>
        public virtual ReportGrafcetDiagramData GetFbGrafcetDiagram(ProgramOrganizationUnits pouData, Size reportSize)
        {
            return new ReportGrafcetDiagramData { Controller = PouController.Create(PouType.FB, pouData, null, true) };
        }

        /// <summary>
        /// Lets go of what drawing the chart held: the picture, the editor and the controller's
        /// link to the POU.
        /// </summary>
        public virtual void ReleaseReportGrafcetDiagramData(ReportGrafcetDiagramData data)
        {
            data.ImageBuffer = null;
            data.GrafcetEditor = null;
            if (data.Controller != null)
            {
                data.Controller.Pou = null;
            }
        }
    }
}
