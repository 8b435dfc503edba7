/*
 * Maps program element types and instance addresses to function blocks through one shared
 * instance. IsFunctionBlock checks membership in a fixed set of types. Create splits an address
 * into prefix and number, then looks up a constructor by prefix. The constructor table starts with
 * the communication, logging and clock blocks. The private constructor then adds an entry for
 * every element type whose name starts with "Mc" and ends with "Pto" or "Atv". A type can be in
 * the set yet have no constructor; for example, Timer gets null from Create.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.DataLogging;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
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
        /// <summary>
        /// Built once when the type initializes; every caller gets this one instance through
        /// Instance.
        /// </summary>
        private static readonly FunctionBlockFactoryManager _instance = new FunctionBlockFactoryManager();

        /// <summary>
        /// Used only by IsFunctionBlock, and it is independent of _creators.
        /// </summary>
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

        /// <summary>
        /// "%READ_VAR2" splits into "%READ_VAR" and "2". Digits cannot appear inside the prefix,
        /// because the number takes every trailing digit.
        /// </summary>
        private static readonly Regex InstanceAddress = new Regex(@"^(%[A-Z_]+)(\d+)$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Keys ignore case, so "%read_var2" finds the same constructor as "%READ_VAR2".
        /// </summary>
        private readonly Dictionary<string, Func<int, IFunctionBlock>> _creators = new Dictionary<string, Func<int, IFunctionBlock>>(StringComparer.OrdinalIgnoreCase)
        {
            { "%READ_VAR", i => new ReadVarBasic(i) },
            { "%WRITE_VAR", i => new WriteVarBasic(i) },
            { "%WRITE_READ_VAR", i => new WriteReadVarBasic(i) },
            { "%DATALOG", i => new DataLoggingBlock(i) },
            { "%SEND_RECV_MSG", i => new SendRecvMsgBasic(ProgramElementTypes.sendRecvMsgFunctionBlock, i) },
            { "%SEND_RECV_SMS", i => new SendRecvMsgBasic(ProgramElementTypes.sendRecvSMSFunctionBlock, i) },
            { "%RTC", i => new RtcFunctionBlock(i) }
        };

        private FunctionBlockFactoryManager()
        {
            // Distinct stops enumeration members that share a value from being handled twice.
            foreach (var type in Enum.GetValues(typeof(ProgramElementTypes)).Cast<ProgramElementTypes>().Distinct())
            {
                var name = type.ToString();
                // Each lambda captures its own copy of the type.
                var kind = type;
                // McPowerPto, for example, gets a PtoFunctionBlock, and McPowerAtv gets a
                // DriveFunctionBlock. Assigning through the indexer replaces any entry that has
                // the same prefix key.
                if (name.StartsWith("Mc") && name.EndsWith("Pto"))
                {
                    _creators[PtoFunctionBlock.AddressPrefix(kind)] = i => new PtoFunctionBlock(kind, i);
                }
                else if (name.StartsWith("Mc") && name.EndsWith("Atv"))
                {
                    _creators[PtoFunctionBlock.AddressPrefix(kind)] = i => new DriveFunctionBlock(kind, i);
                }
            }
        }

        public static FunctionBlockFactoryManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// A new instance of the parameterised block an address names ("%READ_VAR2",
        /// "%MC_POWER_PTO0"...), or null when the address names none.
        /// </summary>
        public IFunctionBlock Create(string address)
        {
            // A null address is treated as empty, which fails the match and returns null.
            var match = InstanceAddress.Match(address ?? string.Empty);
            Func<int, IFunctionBlock> create;
            int index;
            // Checks run in order: pattern, then known prefix, then number. A number that
            // overflows int, such as "%READ_VAR99999999999", gives null. Leading zeros are
            // dropped, so "%READ_VAR007" creates index 7 at address "%READ_VAR7".
            return match.Success && _creators.TryGetValue(match.Groups[1].Value, out create) && int.TryParse(match.Groups[2].Value, out index)
                ? create(index)
                : null;
        }

        public bool IsFunctionBlock(ProgramElementTypes elementType)
        {
            // Checks membership only and creates nothing.
            return _functionBlockTypes.Contains(elementType);
        }
    }
}
