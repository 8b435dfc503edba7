/*
 * Builds the motion blocks of a pulse train output. The constructor derives the address prefix
 * from the block kind's enum name and the parameter list from a switch on that kind, then passes
 * both with the index to the base class. Every list starts with a read-only Axis parameter, and
 * the kind adds its motion settings after it. A kind with no case keeps only Axis. Each setting
 * comes from a small factory that builds a new parameter per call, so blocks never share a
 * parameter object.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    /// <summary>
    /// A motion block of a pulse train output (%MC_POWER_PTOi, %MC_MOVE_VELOCITY_PTOi...): the
    /// axis (pulse output) it drives, then the motion settings its kind takes, named as the
    /// parameter titles of <see cref="Constants.ParameterNames"/>.
    /// </summary>
    public class PtoFunctionBlock : FunctionBlockBase, IPtoFunctionBlock
    {
        public PtoFunctionBlock(ProgramElementTypes programElementType, int index)
            : base(programElementType, AddressPrefix(programElementType), index, CreateParameters(programElementType))
        {
        }

        /// <summary>
        /// The address prefix of a motion block kind: McMoveVelocityPto gives "%MC_MOVE_VELOCITY_PTO".
        /// </summary>
        public static string AddressPrefix(ProgramElementTypes programElementType)
        {
            // The regex puts an underscore before each capital except the first character, then
            // uppercases the result. For example, McMoveRelativePto becomes Mc_Move_Relative_Pto
            // and then "%MC_MOVE_RELATIVE_PTO". Consecutive capitals each get their own
            // underscore, so renaming an enum member changes the address.
            return "%" + Regex.Replace(programElementType.ToString(), "(?<!^)([A-Z])", "_$1").ToUpperInvariant();
        }

        private static FunctionBlockParameter[] CreateParameters(ProgramElementTypes programElementType)
        {
            // Axis is added before the switch, so it is always at position 0 of the array, for
            // every kind.
            var parameters = new List<FunctionBlockParameter> { new FunctionBlockParameter("Axis", 0, 0, 3, AccessRight.ReadOnly) };
            switch (programElementType)
            {
                case ProgramElementTypes.McMoveVelocityPto:
                    parameters.AddRange(new[] { Velocity(), Acceleration(), Deceleration(), Direction(), BufferMode() });
                    break;
                case ProgramElementTypes.McMoveRelativePto:
                    // Distance takes the whole signed int range, like Position. This relative move
                    // has no Direction parameter.
                    parameters.AddRange(new[] { new FunctionBlockParameter("Distance", 0, int.MinValue, int.MaxValue, AccessRight.ReadAndWrite), Velocity(), Acceleration(), Deceleration(), BufferMode() });
                    break;
                case ProgramElementTypes.McMoveAbsolutePto:
                    parameters.AddRange(new[] { Position(), Velocity(), Acceleration(), Deceleration(), Direction(), BufferMode() });
                    break;
                case ProgramElementTypes.McHomePto:
                    // HomeMode uses the enum overload: its default is PositionSetting, and the
                    // array lists the five values it may take.
                    parameters.AddRange(new[] { Position(), new FunctionBlockParameter("HomeMode", HomeMode.PositionSetting, new System.Enum[] { HomeMode.PositionSetting, HomeMode.LongReference, HomeMode.ShortReferenceReversal, HomeMode.ShortReferenceNoReversal, HomeMode.HomeMove }, AccessRight.ReadAndWrite), BufferMode() });
                    break;
                case ProgramElementTypes.McSetPositionPto:
                    parameters.Add(Position());
                    break;
                case ProgramElementTypes.McStopPto:
                    parameters.Add(Deceleration());
                    break;
                case ProgramElementTypes.McHaltPto:
                    parameters.AddRange(new[] { Deceleration(), BufferMode() });
                    break;
                // Read and write share this case by fall-through, so both get Axis plus a
                // ParameterNumber from 0 to 1000.
                case ProgramElementTypes.McReadParameterPto:
                case ProgramElementTypes.McWriteParameterPto:
                    parameters.Add(new FunctionBlockParameter("ParameterNumber", 0, 0, 1000, AccessRight.ReadAndWrite));
                    break;
            }
            // The array keeps the order the parameters were added in, so reordering an AddRange
            // changes each parameter's position.
            return parameters.ToArray();
        }

        private static FunctionBlockParameter Position()
        {
            return new FunctionBlockParameter("Position", 0, int.MinValue, int.MaxValue, AccessRight.ReadAndWrite);
        }

        private static FunctionBlockParameter Velocity()
        {
            return new FunctionBlockParameter("Velocity", 0, 0, 100000, AccessRight.ReadAndWrite);
        }

        private static FunctionBlockParameter Acceleration()
        {
            // Acceleration and Deceleration both default to 1 with a lower bound of 1, which rules
            // out 0. Velocity allows 0.
            return new FunctionBlockParameter("Acceleration", 1, 1, 100000, AccessRight.ReadAndWrite);
        }

        private static FunctionBlockParameter Deceleration()
        {
            return new FunctionBlockParameter("Deceleration", 1, 1, 100000, AccessRight.ReadAndWrite);
        }

        private static FunctionBlockParameter Direction()
        {
            return new FunctionBlockParameter("Direction", 0, 0, 3, AccessRight.ReadAndWrite);
        }

        private static FunctionBlockParameter BufferMode()
        {
            return new FunctionBlockParameter("BufferMode", 0, 0, 5, AccessRight.ReadAndWrite);
        }
    }
}
