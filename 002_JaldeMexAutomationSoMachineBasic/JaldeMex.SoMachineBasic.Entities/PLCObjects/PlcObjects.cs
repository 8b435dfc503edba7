using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{

    /// <summary>
    /// The PLC objects of the open project, found by their address. It holds no object of its
    /// own: it reads them, each time, where the project keeps them (the program's lists and the
    /// controller, cartridges and expansion modules of the hardware configuration), so it follows
    /// every allocation, hardware change, import and project load.
    /// </summary>
    public class PlcObjects : IEnumerable<BasePlcObject>
    {
        private readonly ISoMachineBasicContext _context;

        /// <summary>
        /// The objects of the project that the context holds open.
        /// </summary>
        public PlcObjects(ISoMachineBasicContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Gives the instruction as the controller reads it. Addresses only move when a bus
        /// coupler relays them, and the project descriptor holds none, so the instruction stays.
        /// </summary>
        public static string ConvertInstructionFromBusCoupler(ProjectDescriptor project, string instruction)
        {
            return instruction;
        }

        /// <summary>
        /// Finds the object with that address; with <paramref name="acceptMember"/> an expression
        /// such as "%FB0.Output" also finds the object "%FB0" that holds the member.
        /// </summary>
        public BasePlcObject GetPlcObject(string expression, bool caseSensitive, bool acceptMember)
        {
            if (string.IsNullOrEmpty(expression))
            {
                return null;
            }
            var comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            return this.FirstOrDefault(item => string.Equals(item.Address, expression, comparison))
                ?? (acceptMember
                    ? this.FirstOrDefault(item => !string.IsNullOrEmpty(item.Address) && expression.StartsWith(item.Address + ".", comparison))
                    : null);
        }

        /// <summary>
        /// Tells whether an object of the project has this symbol (case ignored).
        /// </summary>
        public bool ContainsSymbol(string symbol)
        {
            return !string.IsNullOrEmpty(symbol) && this.Any(item => string.Equals(item.Symbol, symbol, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Every object of the project: those of the program, then the I/O of the controller,
        /// its cartridges and its expansion modules.
        /// </summary>
        public IEnumerator<BasePlcObject> GetEnumerator()
        {
            var project = _context.CurrentProject;
            if (project == null)
            {
                yield break;
            }
            var software = project.SoftwareConfiguration;
            if (software != null)
            {
                IEnumerable<BasePlcObject>[] lists =
                {
                    software.MemoryBits, software.MemoryWords, software.MemoryDoubleWords, software.MemoryFloats,
                    software.ConstantWords, software.ConstantDoubleWords, software.ConstantMemoryFloats,
                    software.SystemBits, software.SystemWords, software.GrafcetSteps,
                    software.Timers, software.Counters, software.Registers, software.Drums, software.Pids, software.ScheduleBlocks,
                    software.MessageBlocks, software.ShiftBitRegisters, software.StepCounters, software.MotionTaskTables, software.NetworkWords,
                    software.FunctionBlocks.OfType<BasePlcObject>(), software.CustomSymbols
                };
                foreach (var item in lists.SelectMany(list => list))
                {
                    yield return item;
                }
            }
            var plc = project.HardwareConfiguration == null ? null : project.HardwareConfiguration.Plc;
            if (plc == null)
            {
                yield break;
            }
            var devices = new DeviceObject[] { plc.Cpu, plc.Cartridge1, plc.Cartridge2 }.Concat(plc.Extensions).Where(d => d != null);
            foreach (var device in devices)
            {
                IEnumerable<BasePlcObject>[] lists = { device.DigitalInputs, device.DigitalOutputs, device.AnalogInputs, device.AnalogOutputs, device.PulseTrainOutputs };
                foreach (var item in lists.SelectMany(list => list))
                {
                    yield return item;
                }
            }
            if (plc.Cpu != null)
            {
                foreach (var item in plc.Cpu.HighSpeedCounters.Cast<BasePlcObject>().Concat(plc.Cpu.FastCounters))
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Every object of the project, untyped.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
