using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// A function block of the program (timer, counter, communication block, ...).
    /// </summary>
    public interface IFunctionBlock
    {
        ProgramElementTypes ProgramElementType { get; }

        /// <summary>
        /// Some parameter can be changed while connected to the controller.
        /// </summary>
        bool IsEditableOnline { get; }

        IList<IFunctionBlockElement> Parameters { get; }

        /// <summary>Name of the block type (READ_VAR, ...), the same for all its instances.</summary>
        string FbTypeId { get; }

        /// <summary>Space, in pixels, above the IN and the OUT parameters where the block shows them.</summary>
        int InTopMargin { get; }

        int OutTopMargin { get; }
    }
}
