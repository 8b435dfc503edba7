using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Display;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.ProjectComparison
{
    /// <summary>
    /// Compares two projects: the IL code of their POUs line by line, and their hardware,
    /// software and display settings.
    /// </summary>
    public static class ProjectComparer
    {
        /// <summary>
        /// POUs are matched by what identifies them in their task (Identity; first project's
        /// order, then those only in the second), rungs by position and lines by position; every
        /// line of both sides gives one entry.
        /// </summary>
        public static List<ReportIlLineDiff> CompareIl(IEnumerable<IlLadderPou> pous1, IEnumerable<IlLadderPou> pous2)
        {
            var list1 = pous1.ToList();
            var list2 = pous2.ToList();
            var keys = list1.Select(Identity).Concat(list2.Select(Identity)).Distinct();
            var result = new List<ReportIlLineDiff>();
            foreach (var key in keys)
            {
                var pou1 = list1.FirstOrDefault(p => Identity(p) == key);
                var pou2 = list2.FirstOrDefault(p => Identity(p) == key);
                string name = Label(pou1 ?? pou2);
                var rungs1 = Rungs(pou1);
                var rungs2 = Rungs(pou2);
                for (int r = 0; r < Math.Max(rungs1.Count, rungs2.Count); r++)
                {
                    var rung1 = r < rungs1.Count ? rungs1[r] : null;
                    var rung2 = r < rungs2.Count ? rungs2[r] : null;
                    var lines1 = Lines(rung1);
                    var lines2 = Lines(rung2);
                    string rungName = (rung1 ?? rung2).Name ?? string.Format(CultureInfo.InvariantCulture, "Rung {0}", r);
                    for (int l = 0; l < Math.Max(lines1.Length, lines2.Length); l++)
                    {
                        result.Add(new ReportIlLineDiff(name, rungName, l + 1,
                            l < lines1.Length ? lines1[l] : null, l < lines2.Length ? lines2[l] : null));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The IL/Ladder units of the MAST task.
        /// </summary>
        public static List<IlLadderPou> MastPous(SoftwareConfiguration software)
        {
            return software.MastPous.OfType<IlLadderPou>().Where(p => p.PouType == PouType.IlLadder).ToList();
        }

        /// <summary>
        /// The units of the FAST (periodic) task.
        /// </summary>
        public static List<IlLadderPou> FastPous(SoftwareConfiguration software)
        {
            return software.PeriodicPous.Cast<IlLadderPou>().ToList();
        }

        /// <summary>
        /// The event units and the free POUs that an input or a counter threshold of the
        /// controller runs on an event.
        /// </summary>
        public static List<IlLadderPou> EventPous(ProjectDescriptor project)
        {
            var software = project.SoftwareConfiguration;
            return software.EventPous.Cast<IlLadderPou>().Concat(software.FreePous.Where(p => IsRunByEvent(project, p))).ToList();
        }

        /// <summary>
        /// The free POUs that no event runs.
        /// </summary>
        public static List<IlLadderPou> FreePous(ProjectDescriptor project)
        {
            return project.SoftwareConfiguration.FreePous.Where(p => !IsRunByEvent(project, p)).Cast<IlLadderPou>().ToList();
        }

        public static List<IlLadderPou> PousOfType(SoftwareConfiguration software, PouType type)
        {
            return software.Pous.OfType<IlLadderPou>().Where(p => p.PouType == type).ToList();
        }

        /// <summary>
        /// What a download writes of the hardware (ProjectDescriptorUtils.CopyApplication): the
        /// controller reference, task limits, cartridges and expansion modules, and the events of
        /// the controller's inputs and counter thresholds.
        /// </summary>
        public static List<ReportConfigurationDiff> CompareHardware(HardwareConfiguration h1, HardwareConfiguration h2, string section)
        {
            var result = new List<ReportConfigurationDiff>
            {
                new ReportConfigurationDiff(section, "ControllerReference", h1.ControllerReference, h2.ControllerReference),
                Setting(section, "MinimumFastTaskPeriod", h1.MinimumFastTaskPeriod, h2.MinimumFastTaskPeriod),
                Setting(section, "MaximumTaskPeriod", h1.MaximumTaskPeriod, h2.MaximumTaskPeriod),
                new ReportConfigurationDiff(section, "Cartridges", Modules(new DeviceObject[] { h1.Plc.Cartridge1, h1.Plc.Cartridge2 }), Modules(new DeviceObject[] { h2.Plc.Cartridge1, h2.Plc.Cartridge2 })),
                new ReportConfigurationDiff(section, "Modules", Modules(h1.Plc.Extensions), Modules(h2.Plc.Extensions))
            };
            var inputs2 = h2.Plc.Cpu == null ? new List<DigitalInput>() : h2.Plc.Cpu.DigitalInputs.ToList();
            foreach (var input in h1.Plc.Cpu == null ? new List<DigitalInput>() : h1.Plc.Cpu.DigitalInputs.ToList())
            {
                var other = inputs2.FirstOrDefault(i => i.Address == input.Address) ?? new DigitalInput();
                result.Add(new ReportConfigurationDiff(section, input.Address + " Event", input.SubroutineNumber + " " + input.Deactivation, other.SubroutineNumber + " " + other.Deactivation));
            }
            var thresholds1 = h1.Plc.Cpu == null ? new List<string>() : h1.Plc.Cpu.HighSpeedCounters.SelectMany(Thresholds).ToList();
            var thresholds2 = h2.Plc.Cpu == null ? new List<string>() : h2.Plc.Cpu.HighSpeedCounters.SelectMany(Thresholds).ToList();
            foreach (var threshold in thresholds1.Union(thresholds2))
            {
                result.Add(new ReportConfigurationDiff(section, "Threshold", thresholds1.Contains(threshold) ? threshold : null, thresholds2.Contains(threshold) ? threshold : null));
            }
            return result;
        }

        /// <summary>
        /// The functional level, the settings of the MAST, FAST and event tasks, the protection of
        /// the application and the POUs of each task.
        /// </summary>
        public static List<ReportConfigurationDiff> CompareSoftware(ProjectDescriptor p1, ProjectDescriptor p2, string section)
        {
            var result = new List<ReportConfigurationDiff>();
            var s1 = p1.SoftwareConfiguration;
            var s2 = p2.SoftwareConfiguration;
            result.Add(Setting(section, "FunctionalLevel", p1.ManagementLevel, p2.ManagementLevel));
            AddTask(result, section, s1.MastTask, s2.MastTask);
            AddTask(result, section, s1.FastTask, s2.FastTask);
            for (int i = 0; i < Math.Max(s1.EventTasks.Count, s2.EventTasks.Count); i++)
            {
                AddTask(result, section, i < s1.EventTasks.Count ? s1.EventTasks[i] : new TaskEntity(), i < s2.EventTasks.Count ? s2.EventTasks[i] : new TaskEntity());
            }
            result.Add(Setting(section, "FAST SubroutineNumber", s1.FastTask.SubroutineNumber, s2.FastTask.SubroutineNumber));
            var protection1 = p1.GlobalProperties.ApplicationProtection;
            var protection2 = p2.GlobalProperties.ApplicationProtection;
            result.Add(Setting(section, "ApplicationProtection", protection1.Active + " " + protection1.PasswordHash, protection2.Active + " " + protection2.PasswordHash));
            result.Add(Setting(section, "DownloadProtection", protection1.DownloadActive + " " + protection1.DownloadPasswordHash, protection2.DownloadActive + " " + protection2.DownloadPasswordHash));
            AddPous(result, section, "MAST", s1.MastPous, s2.MastPous);
            AddPous(result, section, "FAST", s1.PeriodicPous, s2.PeriodicPous);
            AddPous(result, section, "Event", s1.EventPous, s2.EventPous);
            AddPous(result, section, "Free", s1.FreePous, s2.FreePous);
            AddPous(result, section, "UserFunction", s1.UserFunctionPous, s2.UserFunctionPous);
            AddPous(result, section, "UserFunctionBlock", s1.UserFunctionBlockPous, s2.UserFunctionBlockPous);
            return result;
        }

        /// <summary>
        /// The pages of both display applications matched by name: their template and elements.
        /// </summary>
        public static List<ReportConfigurationDiff> CompareDisplay(KP_Application d1, KP_Application d2, string section)
        {
            var result = new List<ReportConfigurationDiff>();
            foreach (var name in d1.Pages.Select(p => p.Name).Union(d2.Pages.Select(p => p.Name)))
            {
                result.Add(new ReportConfigurationDiff(section, "Page " + name, PageText(d1.Pages.FirstOrDefault(p => p.Name == name)),
                    PageText(d2.Pages.FirstOrDefault(p => p.Name == name))));
            }
            return result;
        }

        private static string PageText(KP_Page page)
        {
            if (page == null)
            {
                return null;
            }
            return page.Template + ": " + string.Join(", ", page.Elements.Select(e => string.Format(CultureInfo.InvariantCulture,
                "{0} {1} ({2},{3},{4},{5})", e.Type, e.Name, e.Left, e.Top, e.Width, e.Height)));
        }

        /// <summary>
        /// The POUs of one task matched by what identifies them: their language and name.
        /// </summary>
        private static void AddPous(List<ReportConfigurationDiff> result, string section, string task, IEnumerable<PouBase> pous1, IEnumerable<PouBase> pous2)
        {
            var list1 = pous1.ToList();
            var list2 = pous2.ToList();
            foreach (var key in list1.Select(Identity).Union(list2.Select(Identity)))
            {
                var pou1 = list1.FirstOrDefault(p => Identity(p) == key);
                var pou2 = list2.FirstOrDefault(p => Identity(p) == key);
                result.Add(new ReportConfigurationDiff(section, task + " " + Label(pou1 ?? pou2),
                    pou1 == null ? null : StringEnum.FirstName(pou1.PouType) + " " + pou1.Name, pou2 == null ? null : StringEnum.FirstName(pou2.PouType) + " " + pou2.Name));
            }
        }

        /// <summary>
        /// What identifies a POU in its task, as the program tree shows it: a subroutine's number,
        /// else its index in its task (a new POU has no name).
        /// </summary>
        private static int Identity(PouBase pou)
        {
            var subroutine = pou as Subroutine;
            return subroutine != null ? subroutine.Number : pou.PouIndex;
        }

        /// <summary>
        /// The POU as the program tree names it: its name, else "POU" and its identity.
        /// </summary>
        private static string Label(PouBase pou)
        {
            return string.IsNullOrEmpty(pou.Name) ? string.Format(CultureInfo.CurrentCulture, LocalizationResources.PouIndexWithoutNameTemplate, Identity(pou)) : pou.Name;
        }

        /// <summary>
        /// The references of the devices plugged, in order ("" for an empty place).
        /// </summary>
        private static string Modules(IEnumerable<DeviceObject> devices)
        {
            return string.Join(", ", devices.Select(d => d == null ? string.Empty : d.Reference));
        }

        /// <summary>
        /// A counter's thresholds and the subroutine each runs.
        /// </summary>
        private static IEnumerable<string> Thresholds(HighSpeedCounter counter)
        {
            return counter.Thresholds.Select(t => string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3}", counter.Address, t.Index, t.ThresholdType, t.SubroutineNumber));
        }

        private static void AddTask(List<ReportConfigurationDiff> result, string section, TaskEntity t1, TaskEntity t2)
        {
            result.Add(Setting(section, t1.Name + " ScanMode", t1.ScanMode, t2.ScanMode));
            result.Add(Setting(section, t1.Name + " Period", t1.Period, t2.Period));
            result.Add(Setting(section, t1.Name + " WatchdogPeriod", t1.WatchdogPeriod, t2.WatchdogPeriod));
        }

        private static ReportConfigurationDiff Setting(string section, string name, object v1, object v2)
        {
            return new ReportConfigurationDiff(section, name, Convert.ToString(v1, CultureInfo.InvariantCulture), Convert.ToString(v2, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// True when an input or a counter threshold of the project's controller names the
        /// subroutine (by number or name) as the one its event runs.
        /// </summary>
        private static bool IsRunByEvent(ProjectDescriptor project, Subroutine pou)
        {
            var cpu = project.HardwareConfiguration.Plc.Cpu;
            if (cpu == null)
            {
                return false;
            }
            var names = cpu.DigitalInputs.Select(i => i.SubroutineNumber).Concat(cpu.HighSpeedCounters.SelectMany(h => h.Thresholds).Select(t => t.SubroutineNumber));
            return names.Any(n => !string.IsNullOrEmpty(n) && (n == pou.Number.ToString(CultureInfo.InvariantCulture) || n == pou.Name));
        }

        private static List<RungEntity> Rungs(IlLadderPou pou)
        {
            return pou == null ? new List<RungEntity>() : pou.RungEntities.OrderBy(r => r.RungIndex).ToList();
        }

        private static string[] Lines(RungEntity rung)
        {
            return rung == null ? new string[0] : rung.InstructionLines.Select(l => l.InstructionLine).ToArray();
        }
    }
}
