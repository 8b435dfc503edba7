using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities;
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
        public virtual ProjectDescriptor Project
        {
            get { return SoMachineBasicContext.Instance.CurrentProject; }
        }

        /// <summary>
        /// The bill of materials: the controller of the project.
        /// </summary>
        public virtual ReportSection GetBillOfMaterials()
        {
            return new ReportSection("Bill of materials", new[] { "Controller: " + Project.HardwareConfiguration.ControllerReference });
        }

        public virtual IEnumerable<ReportSection> GetSections()
        {
            var project = Project;
            var software = project.SoftwareConfiguration;
            yield return new ReportSection("Project", new[] { "Name: " + project.Name, "Functional level: " + project.ManagementLevel });
            yield return GetBillOfMaterials();
            yield return new ReportSection("Tasks", new[] { software.MastTask, software.FastTask }.Concat(software.EventTasks).Select(t =>
                string.Format(CultureInfo.InvariantCulture, "{0}: {1}, period {2} ms, watchdog {3} ms", t.Name, t.ScanMode, t.Period, t.WatchdogPeriod)));
            var program = new List<string>();
            foreach (var pou in software.Pous)
            {
                program.Add(string.Format(CultureInfo.InvariantCulture, "{0} ({1})", pou.Name, pou.PouType));
                var rungs = pou is IlLadderPou ? ((IlLadderPou)pou).RungEntities.OrderBy(r => r.RungIndex) : Enumerable.Empty<RungEntity>();
                foreach (var rung in rungs)
                {
                    program.Add("  " + rung.Name + (string.IsNullOrEmpty(rung.Comment) ? string.Empty : " - " + rung.Comment));
                    program.AddRange((rung.IlCode ?? string.Empty).Replace("\r\n", "\n").Split('\n').Where(l => l.Length > 0).Select(l => "    " + l));
                }
            }
            yield return new ReportSection("Program", program);
            yield return new ReportSection("Display", project.DisplayConfiguration.Pages.Select(p =>
                string.Format(CultureInfo.InvariantCulture, "{0} ({1}), {2} elements", p.Name, p.Template, p.Elements.Count)));
        }
    }
}
