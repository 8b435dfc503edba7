/*
 * Supplies the instruction list vocabulary as three static read-only lists, shared by every
 * instance. Single holds words such as END, RET, MPS and the closing parenthesis. Other holds
 * load, store, set and reset, the logical operators with their N, R and F and "(" forms, jumps,
 * calls and loop words. Functions holds math, conversion, shift and word functions. All entries
 * are upper case, and how they are matched is up to callers. The factory returns a new
 * LadderProgramElement on each call.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;

namespace JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation
{
    /// <summary>
    /// The IL vocabulary of the controllers' instruction list language.
    /// </summary>
    public class InstructionValidatorManager : IInstructionValidatorManager
    {
        /// <summary>
        /// AsReadOnly wraps the list, so callers given it through SingleOperators cannot add,
        /// remove or replace entries.
        /// </summary>
        private static readonly IList<string> Single = new List<string>
        {
            "END", "ENDC", "ENDCN", "NOT", "MPS", "MRD", "MPP", "RET", "RETC", "RETCN", "NOP", ")", "END_BLK", "OUT_BLK"
        }.AsReadOnly();

        private static readonly IList<string> Other = new List<string>
        {
            "LD", "LDN", "LDR", "LDF", "ST", "STN", "S", "R",
            "AND", "ANDN", "ANDR", "ANDF", "AND(", "ANDN(", "ANDR(", "ANDF(",
            "OR", "ORN", "ORR", "ORF", "OR(", "ORN(", "ORR(", "ORF(",
            "XOR", "XORN", "XORR", "XORF", "XOR(", "XORN(", "XORR(", "XORF(",
            "JMP", "JMPC", "JMPCN", "CAL", "CALC", "CALCN", "BLK", "IN", "CU", "CD", "FOR", "ENDFOR", "NEXT"
        }.AsReadOnly();

        private static readonly IList<string> Functions = new List<string>
        {
            "ABS", "SQRT", "EXP", "EXPT", "LN", "LOG", "SIN", "COS", "TAN", "ASIN", "ACOS", "ATAN",
            "DEG_TO_RAD", "RAD_TO_DEG", "TRUNC", "INT_TO_REAL", "DINT_TO_REAL", "REAL_TO_INT", "REAL_TO_DINT",
            "INC", "DEC", "SHL", "SHR", "ROL", "ROR", "BTI", "ITB", "LW", "HW", "CONCATW"
        }.AsReadOnly();

        public IList<string> SingleOperators
        {
            get { return Single; }
        }

        public IList<string> OtherOperators
        {
            get { return Other; }
        }

        public IList<string> FunctionOperators
        {
            get { return Functions; }
        }

        public LadderProgramElement LadderProgramElementFactory(ProgramElementTypes elementType, string elementName)
        {
            return new LadderProgramElement(elementType, elementName);
        }
    }
}
