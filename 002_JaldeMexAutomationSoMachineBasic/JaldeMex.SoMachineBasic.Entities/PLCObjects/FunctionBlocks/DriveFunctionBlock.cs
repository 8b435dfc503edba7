using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// A block of a drive on the I/O scanner (%MC_POWER_ATVi, %MC_JOG_ATVi...): the drive (axis)
    /// it commands and, for the moving kinds, the speed and direction.
    /// </summary>
    public class DriveFunctionBlock : FunctionBlockBase
    {
        public DriveFunctionBlock(ProgramElementTypes programElementType, int index)
            : base(programElementType, PtoFunctionBlock.AddressPrefix(programElementType), index, CreateParameters(programElementType))
        {
        }

        private static FunctionBlockParameter[] CreateParameters(ProgramElementTypes programElementType)
        {
            var parameters = new List<FunctionBlockParameter> { new FunctionBlockParameter("Axis", 0, 0, 15, AccessRight.ReadOnly) };
            if (programElementType == ProgramElementTypes.McJogAtv || programElementType == ProgramElementTypes.McMoveVelAtv)
            {
                parameters.Add(new FunctionBlockParameter("Velocity", 0, 0, 32767, AccessRight.ReadAndWrite));
                parameters.Add(new FunctionBlockParameter("Direction", 0, 0, 1, AccessRight.ReadAndWrite));
            }
            return parameters.ToArray();
        }
    }
}
