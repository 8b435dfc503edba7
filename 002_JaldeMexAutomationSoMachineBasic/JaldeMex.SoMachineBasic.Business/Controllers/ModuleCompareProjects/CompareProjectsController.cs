/*
 * Builds every difference list once in the constructor and keeps the lists for a view to bind to.
 * There are six IL comparisons, grouped by program section or POU type, and three setting
 * comparisons for hardware, software and display. Equality and export come from concatenating
 * these lists, so a new list counts only once it is added to AllIlLines or AllSettings. Export
 * writes one table row per compared item through the file helper.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Files;
using JaldeMex.Automation.SoMachineBasic.Business.Services.ProjectComparison;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCompareProjects
{
    /// <summary>
    /// Compares two projects (for example the one on the PC and the one read from the PLC), each
    /// labelled by a prefix, and exports the result.
    /// </summary>
    public class CompareProjectsController : BaseController<ICompareProjectsView>
    {
        public CompareProjectsController(ProjectDescriptor project1, string prefix1, ProjectDescriptor project2, string prefix2)
        {
            Prefix1 = prefix1;
            Prefix2 = prefix2;
            // Mast, fast and typed POUs come from the software configuration, while event and free
            // POUs are taken from the whole project.
            var s1 = project1.SoftwareConfiguration;
            var s2 = project2.SoftwareConfiguration;
            MastIlLines = ProjectComparer.CompareIl(ProjectComparer.MastPous(s1), ProjectComparer.MastPous(s2));
            FastIlLines = ProjectComparer.CompareIl(ProjectComparer.FastPous(s1), ProjectComparer.FastPous(s2));
            EventIlLines = ProjectComparer.CompareIl(ProjectComparer.EventPous(project1), ProjectComparer.EventPous(project2));
            FreeIlLines = ProjectComparer.CompareIl(ProjectComparer.FreePous(project1), ProjectComparer.FreePous(project2));
            UserFunctionIlLines = ProjectComparer.CompareIl(ProjectComparer.PousOfType(s1, PouType.UserFunction), ProjectComparer.PousOfType(s2, PouType.UserFunction));
            UserFunctionBlockIlLines = ProjectComparer.CompareIl(ProjectComparer.PousOfType(s1, PouType.UserFunctionBlock), ProjectComparer.PousOfType(s2, PouType.UserFunctionBlock));
            HardwareDifferences = ProjectComparer.CompareHardware(project1.HardwareConfiguration, project2.HardwareConfiguration, "Hardware");
            SoftwareDifferences = ProjectComparer.CompareSoftware(project1, project2, "Software");
            DisplayDifferences = ProjectComparer.CompareDisplay(project1.DisplayConfiguration, project2.DisplayConfiguration, "Display");
        }

        public string Prefix1 { get; private set; }

        public string Prefix2 { get; private set; }

        public List<ReportIlLineDiff> MastIlLines { get; private set; }

        public List<ReportIlLineDiff> FastIlLines { get; private set; }

        public List<ReportIlLineDiff> EventIlLines { get; private set; }

        public List<ReportIlLineDiff> FreeIlLines { get; private set; }

        public List<ReportIlLineDiff> UserFunctionIlLines { get; private set; }

        public List<ReportIlLineDiff> UserFunctionBlockIlLines { get; private set; }

        public List<ReportConfigurationDiff> HardwareDifferences { get; private set; }

        public List<ReportConfigurationDiff> SoftwareDifferences { get; private set; }

        public List<ReportConfigurationDiff> DisplayDifferences { get; private set; }

        /// <summary>
        /// Concatenated again on every access, in the fixed order the export rows follow.
        /// </summary>
        private IEnumerable<ReportIlLineDiff> AllIlLines
        {
            get { return MastIlLines.Concat(FastIlLines).Concat(EventIlLines).Concat(FreeIlLines).Concat(UserFunctionIlLines).Concat(UserFunctionBlockIlLines); }
        }

        private IEnumerable<ReportConfigurationDiff> AllSettings
        {
            get { return HardwareDifferences.Concat(SoftwareDifferences).Concat(DisplayDifferences); }
        }

        /// <summary>
        /// True when every IL line and every setting is the same on both sides.
        /// </summary>
        public bool AreProjectsEqual
        {
            // With no lines and no settings at all, All returns true, so two empty comparisons
            // count as equal.
            get { return AllIlLines.All(l => l.AreEqual()) && AllSettings.All(d => d.AreEqual()); }
        }

        protected bool ExportCommandCanExecute()
        {
            // Export needs at least one compared item, equal or not.
            return AllIlLines.Any() || AllSettings.Any();
        }

        /// <summary>
        /// Writes every compared line and setting to the file the view asks for, with a column per
        /// project; nothing is written when the user cancels.
        /// </summary>
        protected void ExportCommandExecute()
        {
            string filePath = AttachedView.SaveToFilePath();
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }
            // In the header row the two prefixes name the value columns; for example, PC and PLC
            // give Section, Item, Line, PC, PLC, Equal.
            var rows = new List<IEnumerable<string>> { new[] { "Section", "Item", "Line", Prefix1, Prefix2, "Equal" } };
            // An IL row names the item as POU name and rung name joined by a slash and gives the
            // line number in invariant culture; Equal is True or False from bool.ToString.
            rows.AddRange(AllIlLines.Select(l => new[] { "IL", l.PouName + "/" + l.RungName, l.LineNumber.ToString(CultureInfo.InvariantCulture), l.Line1, l.Line2, l.AreEqual().ToString() }));
            // Setting rows leave the Line column empty.
            rows.AddRange(AllSettings.Select(d => new[] { d.Section, d.Name, string.Empty, d.Value1, d.Value2, d.AreEqual().ToString() }));
            try
            {
                ExcelFileHelper.WriteRows(filePath, rows);
            }
            catch (Exception ex)
            {
                // Only file-access failures are shown to the user, under a title made of both
                // prefixes such as PC / PLC; any other exception propagates.
                if (!(ex is IOException || ex is UnauthorizedAccessException))
                {
                    throw;
                }

                AttachedView.Display(ex.Message, Prefix1 + " / " + Prefix2, InformationLevel.Error);
            }
        }
    }
}
