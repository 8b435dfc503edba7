using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;

namespace JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation
{
    /// <summary>
    /// The IL vocabulary the editors check and colour instructions with, and the factory of the
    /// ladder elements they place.
    /// </summary>
    public interface IInstructionValidatorManager
    {
        /// <summary>Instructions written alone on a line (no operand), upper case.</summary>
        IList<string> SingleOperators { get; }

        /// <summary>Instructions taking an operand (LD, ST, AND...), upper case.</summary>
        IList<string> OtherOperators { get; }

        /// <summary>Functions usable in an operation (ABS, SQRT...), upper case.</summary>
        IList<string> FunctionOperators { get; }

        LadderProgramElement LadderProgramElementFactory(ProgramElementTypes elementType, string elementName);
    }
}
