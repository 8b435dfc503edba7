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
        private static readonly Dictionary<ProgramElementTypes, ProgramTreeItemType> TreeItems = new Dictionary<ProgramElementTypes, ProgramTreeItemType>
        {
            { ProgramElementTypes.readVarFunctionBlock, ProgramTreeItemType.ReadVarBasic },
            { ProgramElementTypes.writeVarFunctionBlock, ProgramTreeItemType.WriteVarBasic },
            { ProgramElementTypes.writeReadVarFunctionBlock, ProgramTreeItemType.WriteReadVarBasic },
            { ProgramElementTypes.dataLoggingBlock, ProgramTreeItemType.DataLoggingBlock }
        };

        public static bool TryGetTreeItemType(ProgramElementTypes programElementType, out ProgramTreeItemType treeItemType)
        {
            return TreeItems.TryGetValue(programElementType, out treeItemType);
        }

        public static bool TryGetProgramElementType(ProgramTreeItemType treeItemType, out ProgramElementTypes programElementType)
        {
            var found = TreeItems.Where(p => p.Value == treeItemType).Select(p => (ProgramElementTypes?)p.Key).FirstOrDefault();
            programElementType = found ?? default(ProgramElementTypes);
            return found.HasValue;
        }
    }
}
