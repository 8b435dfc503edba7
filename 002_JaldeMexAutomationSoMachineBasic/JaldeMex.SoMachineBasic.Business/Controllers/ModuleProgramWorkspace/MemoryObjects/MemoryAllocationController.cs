using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.MemoryObjects
{
    /// <summary>
    /// Reserves the memory bits, memory words, constants, timers, counters, registers, message blocks,
    /// shift bit registers, step counters, drums, PIDs and schedule blocks of the program, and the
    /// instances of the parameterised blocks it uses: from the addresses the
    /// program uses (automatic allocation) or up to a forced count (manual allocation). The lists
    /// of the software configuration grow to the reserved count; objects beyond it stay listed
    /// only while they hold a symbol, comment or setting of their own, and are not allocated.
    /// </summary>
    public class MemoryAllocationController
    {
        private static readonly Regex AddressPattern = new Regex(@"^%(M|MW|MD|MF|KW|KD|KF|TM|C|R|MSG|SBR|SC|DR|PID|SCH)(\d+)", RegexOptions.IgnoreCase);

        private readonly SoftwareConfiguration _configuration;

        public MemoryAllocationController(SoftwareConfiguration configuration)
        {
            _configuration = configuration;
        }

        /// <summary>
        /// Reserves every kind from the addresses the program uses (such as "%M3", "%TM0.Q").
        /// </summary>
        public void Allocate(IEnumerable<string> usedAddresses)
        {
            var highest = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase) { { "M", -1 }, { "MW", -1 }, { "MD", -1 }, { "MF", -1 }, { "KW", -1 }, { "KD", -1 }, { "KF", -1 }, { "TM", -1 }, { "C", -1 }, { "R", -1 }, { "MSG", -1 }, { "SBR", -1 }, { "SC", -1 }, { "DR", -1 }, { "PID", -1 }, { "SCH", -1 } };
            foreach (var address in usedAddresses ?? Enumerable.Empty<string>())
            {
                var match = AddressPattern.Match(address ?? string.Empty);
                int index;
                if (match.Success && int.TryParse(match.Groups[2].Value, out index))
                {
                    var kind = match.Groups[1].Value.ToUpperInvariant();
                    highest[kind] = Math.Max(highest[kind], index);
                }
            }
            Resize(_configuration.MemoryBits, _configuration.MemoryBitsMemoryAllocation.GetAllocatedCount(highest["M"]), i => new MemoryBit(i));
            Resize(_configuration.MemoryWords, _configuration.MemoryWordsMemoryAllocation.GetAllocatedCount(highest["MW"]), i => new MemoryWord(i));
            Resize(_configuration.MemoryDoubleWords, _configuration.MemoryWordsMemoryAllocation.GetAllocatedCount(highest["MD"]), i => new MemoryDoubleWord(i));
            Resize(_configuration.MemoryFloats, _configuration.MemoryWordsMemoryAllocation.GetAllocatedCount(highest["MF"]), i => new MemoryFloat(i));
            Resize(_configuration.ConstantWords, _configuration.ConstantWordsMemoryAllocation.GetAllocatedCount(highest["KW"]), i => new ConstantWord("%KW", i));
            Resize(_configuration.ConstantDoubleWords, _configuration.ConstantWordsMemoryAllocation.GetAllocatedCount(highest["KD"]), i => new ConstantWord("%KD", i));
            Resize(_configuration.ConstantMemoryFloats, _configuration.ConstantWordsMemoryAllocation.GetAllocatedCount(highest["KF"]), i => new ConstantWord("%KF", i));
            Resize(_configuration.Timers, _configuration.TimersMemoryAllocation.GetAllocatedCount(highest["TM"]), i => new TimerTM(i));
            Resize(_configuration.Counters, _configuration.CountersMemoryAllocation.GetAllocatedCount(highest["C"]), i => new Counter(i));
            Resize(_configuration.Registers, _configuration.RegistersMemoryAllocation.GetAllocatedCount(highest["R"]), i => new Register(i));
            Resize(_configuration.MessageBlocks, _configuration.MessageBlocksMemoryAllocation.GetAllocatedCount(highest["MSG"]), i => new MessageBlock(i));
            Resize(_configuration.ShiftBitRegisters, _configuration.ShiftBitRegistersMemoryAllocation.GetAllocatedCount(highest["SBR"]), i => new ShiftBitRegister(i));
            Resize(_configuration.StepCounters, _configuration.StepCountersMemoryAllocation.GetAllocatedCount(highest["SC"]), i => new StepCounter(i));
            Resize(_configuration.Drums, _configuration.DrumsMemoryAllocation.GetAllocatedCount(highest["DR"]), i => new Drum(i));
            Resize(_configuration.Pids, _configuration.PidsMemoryAllocation.GetAllocatedCount(highest["PID"]), i => new Pid(i));
            Resize(_configuration.ScheduleBlocks, _configuration.SchsMemoryAllocation.GetAllocatedCount(highest["SCH"]), i => new ScheduleBlock(i));
            // A parameterised block the program uses gets its instance, whose settings the forms edit.
            foreach (var address in (usedAddresses ?? Enumerable.Empty<string>()).Where(a => !_configuration.FunctionBlocks.OfType<BasePlcObject>().Any(f => string.Equals(f.Address, a, StringComparison.OrdinalIgnoreCase))))
            {
                var block = Entities.PLCObjects.FunctionBlocks.FunctionBlockFactoryManager.Instance.Create(address);
                if (block != null)
                {
                    _configuration.FunctionBlocks.Add(block);
                }
            }
        }

        private static void Resize<T>(ObservableCollection<T> objects, int count, Func<int, T> create) where T : BasePlcObject
        {
            for (int i = objects.Count; i < count; i++)
            {
                objects.Add(create(i));
            }
            for (int i = objects.Count - 1; i >= count && objects[i].IsObjectByDefault(); i--)
            {
                objects.RemoveAt(i);
            }
            foreach (var item in objects)
            {
                item.IsAllocated = item.Index < count;
            }
        }
    }
}
