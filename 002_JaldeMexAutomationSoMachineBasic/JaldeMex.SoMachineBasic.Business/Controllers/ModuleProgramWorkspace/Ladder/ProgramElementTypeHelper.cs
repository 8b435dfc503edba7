/*
 * Classifies ladder element types and translates between them and IL instruction text. Contacts
 * map to an IL modifier and coils to a store operator, and the output operator adds jumps, returns
 * and operation blocks on top of the coil operators. GetContactType and GetCoilType go the other
 * way, turning text back into one canonical type, so a round trip may change the type while
 * keeping its instruction. The Is methods build on one another, and GetWidth and GetHeight give
 * the grid cells an element takes.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder
{
    /// <summary>
    /// Kinds of ladder element: contacts (with their IL modifier), coils (with their IL store
    /// operator), links, and the cells they take.
    /// </summary>
    public static class ProgramElementTypeHelper
    {
        /// <summary>IL modifier of a contact ("", "N", "R", "F"), or null when not a contact.</summary>
        public static string GetContactModifier(ProgramElementTypes type)
        {
            // Several types share one modifier: ContactNo, NorContactNo and the input and open
            // branch variants all give the empty string. That is not null, so IsContact holds for
            // them. The rising and falling edge output coils listed under R and F also get a
            // modifier, so IsContact holds for them as well.
            switch (type)
            {
                case ProgramElementTypes.ContactNo:
                case ProgramElementTypes.NorContactNo:
                case ProgramElementTypes.LadderProgramInput:
                case ProgramElementTypes.LadderProgramOpenBranch:
                    return string.Empty;
                case ProgramElementTypes.ContactNa:
                case ProgramElementTypes.NorContactNa:
                case ProgramElementTypes.LadderProgramInputClosed:
                case ProgramElementTypes.LadderProgramOpenBranchClosed:
                    return "N";
                case ProgramElementTypes.RisingEdgeContactNo:
                case ProgramElementTypes.LadderProgramOutputEdgeRisingCoil:
                case ProgramElementTypes.LadderProgramOpenBranchEdgeRise:
                    return "R";
                case ProgramElementTypes.FallingEdgeContactNo:
                case ProgramElementTypes.LadderProgramOutputEdgeFallingCoil:
                case ProgramElementTypes.LadderProgramOpenBranchEdgeFall:
                    return "F";
                default:
                    return null;
            }
        }

        /// <summary>IL store operator of a coil ("ST", "STN", "S", "R"), or null when not one.</summary>
        public static string GetCoilOperator(ProgramElementTypes type)
        {
            // Only these eight types have a store operator. The edge coils, box coils and Grafcet
            // coil ends return null here.
            switch (type)
            {
                case ProgramElementTypes.Coil:
                case ProgramElementTypes.LadderProgramOutputCoil:
                    return "ST";
                case ProgramElementTypes.NegativeCoil:
                case ProgramElementTypes.LadderProgramOutputCoilClosed:
                    return "STN";
                case ProgramElementTypes.SetCoil:
                case ProgramElementTypes.LadderProgramOutputSetCoil:
                    return "S";
                case ProgramElementTypes.ResetCoil:
                case ProgramElementTypes.LadderProgramOutputResetCoil:
                    return "R";
                default:
                    return null;
            }
        }

        /// <summary>
        /// IL instruction that ends a rung with this element: a coil's store operator, "JMP",
        /// "JMPC", "JMPCN", "RET", "RETC", or "[" for an operation block; null for any other element.
        /// </summary>
        public static string GetOutputOperator(ProgramElementTypes type)
        {
            // Jumps, returns and operation blocks are matched first, and anything else falls back
            // to the coil operators, so a contact or link gets null from both steps. Example:
            // Return gives "RET"; SetCoil falls through to GetCoilOperator and gives "S".
            switch (type)
            {
                case ProgramElementTypes.LadderProgramJump:
                case ProgramElementTypes.Jump:
                    return "JMP";
                case ProgramElementTypes.LadderProgramJumpCondition:
                    return "JMPC";
                case ProgramElementTypes.JumpCn:
                    return "JMPCN";
                case ProgramElementTypes.LadderProgramReturn:
                case ProgramElementTypes.Return:
                    return "RET";
                case ProgramElementTypes.LadderProgramReturnCondition:
                    return "RETC";
                case ProgramElementTypes.Operation:
                case ProgramElementTypes.LadderProgramOperationBlock:
                    return "[";
                default:
                    return GetCoilOperator(type);
            }
        }

        /// <summary>A comparison block: it passes the power on when its comparison holds.</summary>
        public static bool IsComparison(ProgramElementTypes type)
        {
            return type == ProgramElementTypes.Comparator || type == ProgramElementTypes.CompareOperation;
        }

        /// <summary>
        /// Reverses GetContactModifier; any other text, including "" and null, gives ContactNo.
        /// Example: LadderProgramInputClosed has modifier "N", which comes back as ContactNa, so
        /// the LadderProgram variant is not kept.
        /// </summary>
        public static ProgramElementTypes GetContactType(string modifier)
        {
            switch (modifier)
            {
                case "N": return ProgramElementTypes.ContactNa;
                case "R": return ProgramElementTypes.RisingEdgeContactNo;
                case "F": return ProgramElementTypes.FallingEdgeContactNo;
                default: return ProgramElementTypes.ContactNo;
            }
        }

        /// <summary>
        /// Reverses GetOutputOperator into one type per instruction. Here "R" means a reset coil,
        /// while GetContactType reads "R" as a rising edge. "ST", null and unknown text all give
        /// Coil. Example: Jump gives "JMP", which comes back as LadderProgramJump.
        /// </summary>
        public static ProgramElementTypes GetCoilType(string storeOperator)
        {
            switch (storeOperator)
            {
                case "JMP": return ProgramElementTypes.LadderProgramJump;
                case "JMPC": return ProgramElementTypes.LadderProgramJumpCondition;
                case "JMPCN": return ProgramElementTypes.JumpCn;
                case "RET": return ProgramElementTypes.LadderProgramReturn;
                case "RETC": return ProgramElementTypes.LadderProgramReturnCondition;
                case "[": return ProgramElementTypes.LadderProgramOperationBlock;
                case "STN": return ProgramElementTypes.NegativeCoil;
                case "S": return ProgramElementTypes.SetCoil;
                case "R": return ProgramElementTypes.ResetCoil;
                default: return ProgramElementTypes.Coil;
            }
        }

        public static bool IsContact(ProgramElementTypes type)
        {
            return GetContactModifier(type) != null;
        }

        public static bool IsCoil(ProgramElementTypes type)
        {
            // The box edge coils and the Grafcet activation and deactivation coil ends count as
            // coils even though GetCoilOperator, and so GetOutputOperator, give null for them.
            return GetCoilOperator(type) != null
                || type == ProgramElementTypes.LadderProgramOutputEdgeRisingBoxCoil
                || type == ProgramElementTypes.LadderProgramOutputEdgeFallingBoxCoil
                || type == ProgramElementTypes.GrafcetActivationCoilEnd
                || type == ProgramElementTypes.GrafcetDeactivationCoilEnd;
        }

        /// <summary>A horizontal wire: it passes the power on unchanged.</summary>
        public static bool IsHorizontalLink(ProgramElementTypes type)
        {
            return type == ProgramElementTypes.HorizontalConnector || type == ProgramElementTypes.HorizontalLink
                || type == ProgramElementTypes.LadderProgramLink;
        }

        public static bool IsEmpty(ProgramElementTypes type)
        {
            // None counts as empty along with the three empty cell types.
            return type == ProgramElementTypes.Empty || type == ProgramElementTypes.EmptyCell
                || type == ProgramElementTypes.EmptyElement || type == ProgramElementTypes.None;
        }

        public static bool IsConnector(ProgramElementTypes type)
        {
            // Vertical links count as connectors but not as horizontal links, so
            // IsBranchCompatible rejects them.
            return IsHorizontalLink(type) || type == ProgramElementTypes.LadderProgramVerticalLink;
        }

        /// <summary>Actions end a rung: coils, jumps and returns.</summary>
        public static bool IsAction(ProgramElementTypes type)
        {
            // Operation blocks are not actions here, although GetOutputOperator gives them "[".
            return IsCoil(type) || type == ProgramElementTypes.LadderProgramJump || type == ProgramElementTypes.LadderProgramJumpCondition
                || type == ProgramElementTypes.LadderProgramReturn || type == ProgramElementTypes.LadderProgramReturnCondition
                || type == ProgramElementTypes.Jump || type == ProgramElementTypes.JumpCn || type == ProgramElementTypes.Return;
        }

        /// <summary>Elements that may be put on a parallel branch.</summary>
        public static bool IsBranchCompatible(ProgramElementTypes type)
        {
            // Of the two operation block types, only LadderProgramOperationBlock is listed;
            // Operation is not.
            return IsContact(type) || IsHorizontalLink(type) || type == ProgramElementTypes.LadderProgramOperationBlock
                || type == ProgramElementTypes.CompareOperation || type == ProgramElementTypes.Comparator;
        }

        public static bool IsFunctionBlock(ProgramElementTypes type)
        {
            return type == ProgramElementTypes.FunctionBlock || type == ProgramElementTypes.TimerFunctionBlock
                || type == ProgramElementTypes.CounterFunctionBlock || type == ProgramElementTypes.UserFunctionBlock;
        }

        /// <summary>Columns taken by an element.</summary>
        public static int GetWidth(ProgramElementTypes type)
        {
            // Function blocks are tested first. Examples: a timer block takes 2 columns by 3 rows,
            // 6 cells; an operation block 4 by 1; a comparator 2 by 1; a contact or coil 1 by 1.
            if (IsFunctionBlock(type)) return 2;
            switch (type)
            {
                case ProgramElementTypes.Operation:
                case ProgramElementTypes.LadderProgramOperationBlock:
                    return 4;
                case ProgramElementTypes.CompareOperation:
                case ProgramElementTypes.Comparator:
                    return 2;
                default:
                    return 1;
            }
        }

        /// <summary>Rows taken by an element.</summary>
        public static int GetHeight(ProgramElementTypes type)
        {
            // Only function blocks are taller than one row.
            return IsFunctionBlock(type) ? 3 : 1;
        }
    }
}
