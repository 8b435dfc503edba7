/*
 * Maps each kind of parameterised program element to the tree item that lists it, and back again.
 * A fixed table covers the communication, data logging and clock blocks. The static constructor
 * then adds every motion block whose element name starts with Mc and ends with Pto or Atv,
 * provided a tree item with the matching MC_ name exists. Lookups from element to item read the
 * dictionary directly, while lookups back scan it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping
{
    /// <summary>
    /// Joins the kinds of parameterised function blocks to the program tree items listing them.
    /// </summary>
    public static class ProgramTreeItemTypeHelper
    {
        /// <summary>
        /// Filled here and completed by the static constructor; nothing in this class changes it
        /// afterwards.
        /// </summary>
        private static readonly Dictionary<ProgramElementTypes, ProgramTreeItemType> TreeItems = new Dictionary<ProgramElementTypes, ProgramTreeItemType>
        {
            { ProgramElementTypes.readVarFunctionBlock, ProgramTreeItemType.ReadVarBasic },
            { ProgramElementTypes.writeVarFunctionBlock, ProgramTreeItemType.WriteVarBasic },
            { ProgramElementTypes.writeReadVarFunctionBlock, ProgramTreeItemType.WriteReadVarBasic },
            { ProgramElementTypes.dataLoggingBlock, ProgramTreeItemType.DataLoggingBlock },
            { ProgramElementTypes.sendRecvMsgFunctionBlock, ProgramTreeItemType.SendRecvMsgBasic },
            { ProgramElementTypes.sendRecvSMSFunctionBlock, ProgramTreeItemType.SendRecvSMS },
            { ProgramElementTypes.rtcFunctionBlock, ProgramTreeItemType.Rtc }
        };

        /// <summary>
        /// The motion blocks of the pulse train outputs and drives: McMoveVelocityPto lists under
        /// MC_MoveVelocity_Pto, McJogAtv under MC_Jog_Atv.
        /// </summary>
        static ProgramTreeItemTypeHelper()
        {
            // GetValues lists one entry per enum name, so names that share a value would repeat;
            // Distinct keeps one of each.
            foreach (var type in Enum.GetValues(typeof(ProgramElementTypes)).Cast<ProgramElementTypes>().Distinct())
            {
                var name = type.ToString();
                ProgramTreeItemType treeItemType;
                // Example: McMoveVelocityPto has 17 characters, so Substring(2, 12) gives
                // MoveVelocity and Substring(14) gives Pto, building MC_MoveVelocity_Pto, which
                // TryParse matches ignoring case. Names with no such tree item are skipped.
                if (name.StartsWith("Mc") && (name.EndsWith("Pto") || name.EndsWith("Atv"))
                    && Enum.TryParse("MC_" + name.Substring(2, name.Length - 5) + "_" + name.Substring(name.Length - 3), true, out treeItemType))
                {
                    // Indexer assignment, so an entry for the same element replaces the existing
                    // one instead of throwing.
                    TreeItems[type] = treeItemType;
                }
            }
        }

        public static bool TryGetTreeItemType(ProgramElementTypes programElementType, out ProgramTreeItemType treeItemType)
        {
            return TreeItems.TryGetValue(programElementType, out treeItemType);
        }

        public static bool TryGetProgramElementType(ProgramTreeItemType treeItemType, out ProgramElementTypes programElementType)
        {
            // Keys are cast to nullable so a match on the enum's default value can be told apart
            // from no match. When several elements share the tree item, the first pair the
            // dictionary yields wins.
            var found = TreeItems.Where(p => p.Value == treeItemType).Select(p => (ProgramElementTypes?)p.Key).FirstOrDefault();
            programElementType = found ?? default(ProgramElementTypes);
            return found.HasValue;
        }
    }
}
