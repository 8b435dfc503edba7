/*
 * Builds the %WRITE_VAR block with seven parameters, each starting at its default. ObjType
 * defaults to MW and may also be Q, SingleCoil or SingleHoldingReg. Quantity runs from 1 to 123,
 * and Link is fixed online at a value from 0 to 1.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com
{
    /// <summary>
    /// The function block that writes objects of a remote device: Quantity objects of type
    /// ObjType from FirstObj, taken from the words from %MW IndexData.
    /// </summary>
    public class WriteVarBasic : FunctionBlockBase, IComFunctionBlock
    {
        /// <summary>
        /// Makes instance 0, whose address is "%WRITE_VAR0".
        /// </summary>
        public WriteVarBasic()
            : this(0)
        {
        }

        /// <summary>
        /// Index 2 gives Address "%WRITE_VAR2". Link, Id, Quantity and the ObjType enumeration
        /// compile as INT. Timeout, FirstObj and IndexData reach 65535, above short.MaxValue, so
        /// they compile as DINT.
        /// </summary>
        public WriteVarBasic(int index)
            : base(ProgramElementTypes.writeVarFunctionBlock, "%WRITE_VAR", index,
                new FunctionBlockParameter("Link", 0, 0, 1, AccessRight.ReadOnly),
                new FunctionBlockParameter("Id", 1, 0, 247, AccessRight.ReadAndWrite),
                new FunctionBlockParameter("Timeout", 100, 0, 65535, AccessRight.ReadAndWrite),
                new FunctionBlockParameter("ObjType", FBComObjTypeParameterEnums.MW, new System.Enum[] { FBComObjTypeParameterEnums.MW, FBComObjTypeParameterEnums.Q, FBComObjTypeParameterEnums.SingleCoil, FBComObjTypeParameterEnums.SingleHoldingReg }, AccessRight.ReadOnly),
                new FunctionBlockParameter("FirstObj", 0, 0, 65535, AccessRight.ReadAndWrite),
                new FunctionBlockParameter("Quantity", 1, 1, 123, AccessRight.ReadAndWrite),
                new FunctionBlockParameter("IndexData", 0, 0, 65535, AccessRight.ReadAndWrite))
        {
        }
    }
}
