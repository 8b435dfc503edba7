using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// Knows which program element types are instances of a function block (timers, counters,
    /// registers, drums, messages, pulse generators, motion and communication blocks, user
    /// function blocks).
    /// </summary>
    public class FunctionBlockFactoryManager
    {
        private static readonly FunctionBlockFactoryManager _instance = new FunctionBlockFactoryManager();

        private readonly HashSet<ProgramElementTypes> _functionBlockTypes = new HashSet<ProgramElementTypes>
        {
            ProgramElementTypes.Timer, ProgramElementTypes.TimerFunctionBlock, ProgramElementTypes.Counter,
            ProgramElementTypes.CounterFunctionBlock, ProgramElementTypes.StepCounter, ProgramElementTypes.FastCounter,
            ProgramElementTypes.FastCounterHighSpeed, ProgramElementTypes.Register, ProgramElementTypes.ShiftBitRegister,
            ProgramElementTypes.Message, ProgramElementTypes.Pulse, ProgramElementTypes.PulseWidthModulation,
            ProgramElementTypes.FrequencyGenerator, ProgramElementTypes.Drum, ProgramElementTypes.FunctionBlock,
            ProgramElementTypes.McMotionTaskPto, ProgramElementTypes.McPowerPto, ProgramElementTypes.McMoveVelocityPto,
            ProgramElementTypes.McMoveRelativePto, ProgramElementTypes.McMoveAbsolutePto, ProgramElementTypes.McHomePto,
            ProgramElementTypes.McSetPositionPto, ProgramElementTypes.McStopPto, ProgramElementTypes.McHaltPto,
            ProgramElementTypes.McReadActualVelocityPto, ProgramElementTypes.McReadActualPositionPto, ProgramElementTypes.McReadStsPto,
            ProgramElementTypes.McReadMotionStatePto, ProgramElementTypes.McReadAxisErrorPto, ProgramElementTypes.McResetPto,
            ProgramElementTypes.McTouchProbePto, ProgramElementTypes.McAbortTriggerPto, ProgramElementTypes.McReadParameterPto,
            ProgramElementTypes.McWriteParameterPto, ProgramElementTypes.McPowerAtv, ProgramElementTypes.McResetAtv,
            ProgramElementTypes.McJogAtv, ProgramElementTypes.McMoveVelAtv, ProgramElementTypes.McStopAtv,
            ProgramElementTypes.McReadStatusAtv, ProgramElementTypes.McReadMotionStateAtv, ProgramElementTypes.readVarFunctionBlock,
            ProgramElementTypes.writeVarFunctionBlock, ProgramElementTypes.writeReadVarFunctionBlock, ProgramElementTypes.sendRecvMsgFunctionBlock,
            ProgramElementTypes.sendRecvSMSFunctionBlock, ProgramElementTypes.rtcFunctionBlock, ProgramElementTypes.dataLoggingBlock,
            ProgramElementTypes.UserFunctionBlock, ProgramElementTypes.UserFunctionBlockUsingCT, ProgramElementTypes.UserFunctionBlockUsingTM,
            ProgramElementTypes.UnresolvedFunctionBlock
        };

        private FunctionBlockFactoryManager()
        {
        }

        public static FunctionBlockFactoryManager Instance
        {
            get { return _instance; }
        }

        public bool IsFunctionBlock(ProgramElementTypes elementType)
        {
            return _functionBlockTypes.Contains(elementType);
        }
    }
}
