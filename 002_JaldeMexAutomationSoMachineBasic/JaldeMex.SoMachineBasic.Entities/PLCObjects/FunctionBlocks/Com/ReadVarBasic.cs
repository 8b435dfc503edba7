using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com
{
    /// <summary>
    /// The function block that reads objects of a remote device: on serial line Link, from slave
    /// Id, Quantity objects of type ObjType from FirstObj into the words from %MW IndexData.
    /// </summary>
    public class ReadVarBasic : FunctionBlockBase, IComFunctionBlock
    {
        public ReadVarBasic()
            : this(0)
        {
        }

        public ReadVarBasic(int index)
            : base(ProgramElementTypes.readVarFunctionBlock, "%READ_VAR", index,
                new FunctionBlockParameter("Link", 0, 0, 1, AccessRight.ReadOnly),
                new FunctionBlockParameter("Id", 1, 0, 247, AccessRight.ReadAndWrite),
                new FunctionBlockParameter("Timeout", 100, 0, 65535, AccessRight.ReadAndWrite),
                new FunctionBlockParameter("ObjType", FBComObjTypeParameterEnums.MW, new System.Enum[] { FBComObjTypeParameterEnums.MW, FBComObjTypeParameterEnums.I, FBComObjTypeParameterEnums.IW }, AccessRight.ReadOnly),
                new FunctionBlockParameter("FirstObj", 0, 0, 65535, AccessRight.ReadAndWrite),
                new FunctionBlockParameter("Quantity", 1, 1, 125, AccessRight.ReadAndWrite),
                new FunctionBlockParameter("IndexData", 0, 0, 65535, AccessRight.ReadAndWrite))
        {
        }
    }
}
