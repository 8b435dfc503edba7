/*
 * Builds the %WRITE_READ_VAR block with a fixed list of ten parameters, each starting at its
 * default. Link is fixed online and limited to 0 or 1. ObjType allows only MW, so Check rejects
 * any other value for it. QuantityToWrite stops at 121, while QuantityToRead goes up to 125.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com
{
    /// <summary>
    /// The function block that writes then reads holding registers of a remote device in one
    /// exchange.
    /// </summary>
    public class WriteReadVarBasic : FunctionBlockBase, IComFunctionBlock
    {
        /// <summary>
        /// Makes instance 0, whose address is "%WRITE_READ_VAR0".
        /// </summary>
        public WriteReadVarBasic()
            : this(0)
        {
        }

        /// <summary>
        /// The base turns index 3 into Address "%WRITE_READ_VAR3" and FbTypeId "WRITE_READ_VAR".
        /// The order of the arguments here is the order of Parameters. Parameters whose range
        /// reaches 65535 exceed short.MaxValue and compile as DINT: Timeout, FirstReadObj,
        /// IndexDataToRead, FirstWriteObj and IndexDataToWrite.
        /// </summary>
        public WriteReadVarBasic(int index)
            : base(ProgramElementTypes.writeReadVarFunctionBlock, "%WRITE_READ_VAR", index,
                new FunctionBlockParameter("Link", 0, 0, 1, AccessRight.ReadOnly),
                new FunctionBlockParameter("Id", 1, 0, 247, AccessRight.ReadAndWrite),
                new FunctionBlockParameter("Timeout", 100, 0, 65535, AccessRight.ReadAndWrite),
                new FunctionBlockParameter("ObjType", FBComObjTypeParameterEnums.MW, new System.Enum[] { FBComObjTypeParameterEnums.MW }, AccessRight.ReadOnly),
                new FunctionBlockParameter("FirstReadObj", 0, 0, 65535, AccessRight.ReadAndWrite),
                new FunctionBlockParameter("QuantityToRead", 1, 1, 125, AccessRight.ReadAndWrite),
                new FunctionBlockParameter("IndexDataToRead", 0, 0, 65535, AccessRight.ReadAndWrite),
                new FunctionBlockParameter("FirstWriteObj", 0, 0, 65535, AccessRight.ReadAndWrite),
                new FunctionBlockParameter("QuantityToWrite", 1, 1, 121, AccessRight.ReadAndWrite),
                new FunctionBlockParameter("IndexDataToWrite", 0, 0, 65535, AccessRight.ReadAndWrite))
        {
        }
    }
}
