/*
 * Exports the units of one task kind to an XML file in a folder the user picks, and imports such a
 * file by creating one new unit per Pou element. Each Export method passes a task's unit
 * collection and a base name to ExportPous, which asks the attached view for a folder and hands
 * the full path to WritePous. Each Import method passes a factory to ImportPous, which asks the
 * view for a file and calls ReadPous. Only IlLadderPou units carry rungs in the file; any other
 * unit keeps just its name and description.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// Export of the units of a task to an XML file and import of such a file into a task.
    /// </summary>
    public partial class ProgramWorkspaceController
    {
        /// <summary>
        /// The base name becomes the file name, so this writes "MastPous.xml" in the chosen folder.
        /// </summary>
        public void ExportAllMastPous() { ExportPous(CurrentProject.SoftwareConfiguration.MastPous, "MastPous"); }

        public void ExportAllPeriodicPous() { ExportPous(CurrentProject.SoftwareConfiguration.PeriodicPous, "PeriodicPous"); }

        public void ExportAllEventPous() { ExportPous(CurrentProject.SoftwareConfiguration.EventPous, "EventPous"); }

        public void ExportAllFreePous() { ExportPous(CurrentProject.SoftwareConfiguration.FreePous, "FreePous"); }

        public void ExportAllUserFunctionPous() { ExportPous(CurrentProject.SoftwareConfiguration.UserFunctionPous, "UserFunctionPous"); }

        public void ExportAllUserFunctionBlockPous() { ExportPous(CurrentProject.SoftwareConfiguration.UserFunctionBlockPous, "UserFunctionBlockPous"); }

        /// <summary>
        /// Imported units are always created as IL/ladder units, so ReadPous can fill their rungs.
        /// </summary>
        public void ImportAllMastPous() { ImportPous(() => AddNewMastPou(LanguageType.IlLadder, -1)); }

        public void ImportAllFreePous() { ImportPous(() => AddNewFreePou(LanguageType.IlLadder, -1)); }

        public void ImportAllUserFunctionPous() { ImportPous(() => AddNewUserFunctionPou(LanguageType.IlLadder, -1)); }

        public void ImportAllUserFunctionBlockPous() { ImportPous(() => AddNewUserFunctionBlockPou(LanguageType.IlLadder, -1)); }

        /// <summary>
        /// Writes the units to "fileName.xml" in the folder the user picks; nothing when no folder is picked.
        /// </summary>
        public void ExportPous(IEnumerable<PouBase> pous, string fileName)
        {
            // With no attached view, or no folder returned, nothing is written.
            var directory = AttachedView == null ? null : AttachedView.GetDirectoryPath();
            if (directory != null)
            {
                WritePous(pous, Path.Combine(directory, fileName + ".xml"));
            }
        }

        /// <summary>
        /// Adds one new unit (made by addPou) per unit of the file the user picks.
        /// </summary>
        public void ImportPous(Func<PouBase> addPou)
        {
            var file = AttachedView == null ? null : AttachedView.GetFilePath();
            if (file != null)
            {
                ReadPous(file, addPou);
            }
        }

        /// <summary>
        /// Writes name, description and the rungs (IL lines) of each unit.
        /// </summary>
        public static void WritePous(IEnumerable<PouBase> pous, string filePath)
        {
            // The layout is Pous, then Pou with Name and Description, then Rung with Name, Comment
            // and IsLadder, then Line with Comment and the instruction text. Null strings are
            // written as empty. A non-ladder unit yields null content, which XElement skips, so it
            // gets no Rung children.
            new XDocument(new XElement("Pous", pous.Select(p => new XElement("Pou",
                new XAttribute("Name", p.Name ?? string.Empty), new XAttribute("Description", p.Description ?? string.Empty),
                p is IlLadderPou ? ((IlLadderPou)p).RungEntities.Select(r => new XElement("Rung",
                    new XAttribute("Name", r.Name ?? string.Empty), new XAttribute("Comment", r.Comment ?? string.Empty), new XAttribute("IsLadder", r.IsLadderSelected),
                    r.InstructionLines.Select(l => new XElement("Line", new XAttribute("Comment", l.Comment ?? string.Empty), l.InstructionLine ?? string.Empty)))) : null)))).Save(filePath);
        }

        /// <summary>
        /// Reads a file written by <see cref="WritePous"/>, filling one unit made by addPou per unit of the file.
        /// </summary>
        public static IList<PouBase> ReadPous(string filePath, Func<PouBase> addPou)
        {
            var result = new List<PouBase>();
            foreach (var element in XDocument.Load(filePath).Root.Elements("Pou"))
            {
                // The factory runs before the element is read, so each Pou element adds a unit to
                // the project even if reading it later throws.
                var pou = addPou();
                pou.Name = (string)element.Attribute("Name");
                pou.Description = (string)element.Attribute("Description");
                var ilLadder = pou as IlLadderPou;
                // A file unit without Rung elements leaves the new unit's existing rungs
                // untouched; otherwise they are cleared and replaced.
                if (ilLadder != null && element.Elements("Rung").Any())
                {
                    ilLadder.RungEntities.Clear();
                    foreach (var rungElement in element.Elements("Rung"))
                    {
                        // RungIndex takes the current count, so rungs are numbered in file order:
                        // the third rung gets 2. The bool cast throws if the IsLadder attribute is
                        // absent.
                        var rung = new RungEntity { Name = (string)rungElement.Attribute("Name"), Comment = (string)rungElement.Attribute("Comment"), IsLadderSelected = (bool)rungElement.Attribute("IsLadder"), RungIndex = ilLadder.RungEntities.Count };
                        foreach (var line in rungElement.Elements("Line"))
                        {
                            // A missing Comment attribute casts to null rather than an empty
                            // string.
                            rung.InstructionLines.Add(new InstructionLineEntity { InstructionLine = line.Value, Comment = (string)line.Attribute("Comment") });
                        }
                        ilLadder.RungEntities.Add(rung);
                    }
                }
                result.Add(pou);
            }
            // The units are returned in the same order as the file.
            return result;
        }
    }
}
