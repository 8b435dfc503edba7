using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// The program of a project: the MAST and FAST tasks, the POUs and the watch lists.
    /// Each task keeps its units in order; Pous holds every unit of them all, and the units of
    /// a task are numbered from 1 in their order (PouIndex).
    /// </summary>
    public class SoftwareConfiguration
    {
        public SoftwareConfiguration()
        {
            MastTask = new TaskEntity { Name = "MAST", ScanMode = TaskScanMode.Cyclic, Period = 10, WatchdogPeriod = 250 };
            FastTask = new TaskEntity { Name = "FAST", ScanMode = TaskScanMode.Periodic, Period = 5, WatchdogPeriod = 250 };
            Pous = new ObservableCollection<PouBase>();
            WatchLists = new ObservableCollection<WatchListEntity>();
            EventTasks = new ObservableCollection<TaskEntity>();
            GrafcetSteps = new ObservableCollection<GrafcetStep>(Enumerable.Range(0, DefaultGrafcetStepCount).Select(i => new GrafcetStep(i)));
            SystemBits = new ObservableCollection<SystemBit>(Enumerable.Range(0, SystemBitCount).Select(i => new SystemBit(i)));
            SystemWords = new ObservableCollection<SystemWord>(Enumerable.Range(0, SystemWordCount).Select(i => new SystemWord(i)));
            CpuBehavior = new CpuBehaviorConfiguration();
            FunctionBlocks = new FunctionBlockCollection();
            NetworkWords = new ObservableCollection<NetworkWord>();
            MemoryBits = new ObservableCollection<MemoryBit>();
            MemoryWords = new ObservableCollection<MemoryWord>();
            MemoryDoubleWords = new ObservableCollection<MemoryDoubleWord>();
            MemoryFloats = new ObservableCollection<MemoryFloat>();
            MemoryWordsMemoryAllocation = new MemoryAllocationEntity();
            CustomSymbols = new ObservableCollection<CustomSymbol>();
            Timers = new ObservableCollection<TimerTM>();
            Counters = new ObservableCollection<Counter>();
            MessageBlocks = new ObservableCollection<MessageBlock>();
            MessageBlocksMemoryAllocation = new MemoryAllocationEntity();
            ShiftBitRegisters = new ObservableCollection<ShiftBitRegister>();
            ShiftBitRegistersMemoryAllocation = new MemoryAllocationEntity();
            StepCounters = new ObservableCollection<StepCounter>();
            StepCountersMemoryAllocation = new MemoryAllocationEntity();
            MemoryBitsMemoryAllocation = new MemoryAllocationEntity();
            TimersMemoryAllocation = new MemoryAllocationEntity();
            CountersMemoryAllocation = new MemoryAllocationEntity();
            Drums = new ObservableCollection<Drum>();
            DrumsMemoryAllocation = new MemoryAllocationEntity();
            Pids = new ObservableCollection<Pid>();
            ScheduleBlocks = new ObservableCollection<ScheduleBlock>();
            SchsMemoryAllocation = new MemoryAllocationEntity();
            PidsMemoryAllocation = new MemoryAllocationEntity();
            Registers = new ObservableCollection<BasePlcObject>();
            RegistersMemoryAllocation = new MemoryAllocationEntity();
            ConstantWords = new ObservableCollection<ConstantWord>();
            ConstantDoubleWords = new ObservableCollection<ConstantWord>();
            ConstantMemoryFloats = new ObservableCollection<ConstantWord>();
            ConstantWordsMemoryAllocation = new MemoryAllocationEntity();
            MotionTaskTables = new ObservableCollection<MotionTaskTable>();
            MastPous = Track(new ObservableCollection<PouBase>());
            PeriodicPous = Track(new ObservableCollection<PeriodicPou>());
            EventPous = Track(new ObservableCollection<EventPou>());
            FreePous = Track(new ObservableCollection<FreePou>());
            UserFunctionPous = Track(new ObservableCollection<UserFunctionPou>());
            UserFunctionBlockPous = Track(new ObservableCollection<UserFunctionBlockPou>());
        }

        public TaskEntity MastTask { get; private set; }

        public TaskEntity FastTask { get; private set; }

        public ObservableCollection<PouBase> Pous { get; private set; }

        /// <summary>
        /// The units of the MAST task (IL/Ladder and Grafcet).
        /// </summary>
        public ObservableCollection<PouBase> MastPous { get; private set; }

        public ObservableCollection<PeriodicPou> PeriodicPous { get; private set; }

        public ObservableCollection<EventPou> EventPous { get; private set; }

        public ObservableCollection<FreePou> FreePous { get; private set; }

        public ObservableCollection<UserFunctionPou> UserFunctionPous { get; private set; }

        public ObservableCollection<UserFunctionBlockPou> UserFunctionBlockPous { get; private set; }

        /// <summary>
        /// The free POUs (subroutines) of the program.
        /// </summary>
        public IEnumerable<FreePou> AllSubroutines
        {
            get { return Pous.OfType<FreePou>(); }
        }

        public ObservableCollection<WatchListEntity> WatchLists { get; private set; }

        /// <summary>
        /// The event tasks, each running a subroutine.
        /// </summary>
        public ObservableCollection<TaskEntity> EventTasks { get; private set; }

        /// <summary>
        /// Number of Grafcet step bits (%X0 to %X95) of a new program.
        /// </summary>
        public const int DefaultGrafcetStepCount = 96;

        /// <summary>
        /// The Grafcet step bits of the program's global variable list.
        /// </summary>
        public ObservableCollection<GrafcetStep> GrafcetSteps { get; private set; }

        /// <summary>The system bits %S0 to %S127 of the controller.</summary>
        public ObservableCollection<SystemBit> SystemBits { get; private set; }

        public const int SystemBitCount = 128;

        /// <summary>The system words %SW0 to %SW255 of the controller.</summary>
        public ObservableCollection<SystemWord> SystemWords { get; private set; }

        public const int SystemWordCount = 256;

        public CpuBehaviorConfiguration CpuBehavior { get; private set; }

        /// <summary>
        /// The memory bits %Mi, timers %TMi and counters %Ci reserved by the program, in index
        /// order, with how each kind is allocated.
        /// </summary>
        public ObservableCollection<MemoryBit> MemoryBits { get; private set; }

        public ObservableCollection<TimerTM> Timers { get; private set; }

        /// <summary>
        /// The memory words %MWi, double words %MDi and floats %MFi reserved by the program, in
        /// index order; the three kinds share one allocation.
        /// </summary>
        public ObservableCollection<MemoryWord> MemoryWords { get; private set; }

        public ObservableCollection<MemoryDoubleWord> MemoryDoubleWords { get; private set; }

        public ObservableCollection<MemoryFloat> MemoryFloats { get; private set; }

        public MemoryAllocationEntity MemoryWordsMemoryAllocation { get; private set; }

        /// <summary>
        /// The symbols declared for expressions that have no object of their own.
        /// </summary>
        public ObservableCollection<CustomSymbol> CustomSymbols { get; private set; }

        public FunctionBlockCollection FunctionBlocks { get; private set; }

        /// <summary>
        /// The %IWM, %QWM, %IWE and %QWE words of the Ethernet services.
        /// </summary>
        public ObservableCollection<NetworkWord> NetworkWords { get; private set; }

        public ObservableCollection<Counter> Counters { get; private set; }

        public ObservableCollection<MessageBlock> MessageBlocks { get; private set; }

        public MemoryAllocationEntity MessageBlocksMemoryAllocation { get; private set; }

        /// <summary>The shift bit registers %SBRi and step counters %SCi reserved by the program.</summary>
        public ObservableCollection<ShiftBitRegister> ShiftBitRegisters { get; private set; }

        public MemoryAllocationEntity ShiftBitRegistersMemoryAllocation { get; private set; }

        public ObservableCollection<StepCounter> StepCounters { get; private set; }

        public MemoryAllocationEntity StepCountersMemoryAllocation { get; private set; }

        public MemoryAllocationEntity MemoryBitsMemoryAllocation { get; private set; }

        public MemoryAllocationEntity TimersMemoryAllocation { get; private set; }

        public MemoryAllocationEntity CountersMemoryAllocation { get; private set; }

        public ObservableCollection<Drum> Drums { get; private set; }

        public MemoryAllocationEntity DrumsMemoryAllocation { get; private set; }

        public ObservableCollection<Pid> Pids { get; private set; }

        public MemoryAllocationEntity PidsMemoryAllocation { get; private set; }

        public ObservableCollection<ScheduleBlock> ScheduleBlocks { get; private set; }

        public MemoryAllocationEntity SchsMemoryAllocation { get; private set; }

        /// <summary>The register blocks %Ri (FIFO/LIFO).</summary>
        public ObservableCollection<BasePlcObject> Registers { get; private set; }

        public MemoryAllocationEntity RegistersMemoryAllocation { get; private set; }

        /// <summary>The constant words %KWi.</summary>
        public ObservableCollection<ConstantWord> ConstantWords { get; private set; }

        /// <summary>The constant double words %KDi.</summary>
        public ObservableCollection<ConstantWord> ConstantDoubleWords { get; private set; }

        /// <summary>The constant floats %KFi.</summary>
        public ObservableCollection<ConstantWord> ConstantMemoryFloats { get; private set; }

        /// <summary>The memory reserved for the constants, shared by the three kinds.</summary>
        public MemoryAllocationEntity ConstantWordsMemoryAllocation { get; private set; }

        public ObservableCollection<MotionTaskTable> MotionTaskTables { get; private set; }

        /// <summary>
        /// The constants of the three kinds: %KW, then %KD, then %KF.
        /// </summary>
        public IEnumerable<ConstantWord> AllConstants
        {
            get { return ConstantWords.Concat(ConstantDoubleWords).Concat(ConstantMemoryFloats); }
        }

        /// <summary>
        /// The list that holds the constants of that address's kind (%KW, %KD or %KF), or null.
        /// </summary>
        public ObservableCollection<ConstantWord> GetConstantList(string address)
        {
            var prefix = address == null || address.Length < 3 ? string.Empty : address.Substring(0, 3).ToUpperInvariant();
            return prefix == "%KW" ? ConstantWords : prefix == "%KD" ? ConstantDoubleWords : prefix == "%KF" ? ConstantMemoryFloats : null;
        }

        /// <summary>
        /// The memory bit, word, double word, float or constant of that address (%Mi, %MWi, %MDi,
        /// %MFi, %KWi, %KDi or %KFi); when the program lacks it, the list of its kind grows up to
        /// it (not allocated). Null for another address.
        /// </summary>
        public BasePlcObject GetOrAddMemoryObject(string address)
        {
            var match = MemoryAddress.Match(address ?? string.Empty);
            if (!match.Success)
            {
                return null;
            }
            var index = int.Parse(match.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture);
            switch (match.Groups[1].Value.ToUpperInvariant())
            {
                case "M":
                    return GetOrAdd(MemoryBits, index, i => new MemoryBit(i));
                case "MW":
                    return GetOrAdd(MemoryWords, index, i => new MemoryWord(i));
                case "MD":
                    return GetOrAdd(MemoryDoubleWords, index, i => new MemoryDoubleWord(i));
                case "MF":
                    return GetOrAdd(MemoryFloats, index, i => new MemoryFloat(i));
                default:
                    var prefix = "%" + match.Groups[1].Value.ToUpperInvariant();
                    return GetOrAdd(GetConstantList(prefix), index, i => new ConstantWord(prefix, i));
            }
        }

        private static readonly System.Text.RegularExpressions.Regex MemoryAddress =
            new System.Text.RegularExpressions.Regex(@"^%(M|MW|MD|MF|KW|KD|KF)(\d{1,5})$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        private static T GetOrAdd<T>(ObservableCollection<T> list, int index, System.Func<int, T> create)
        {
            for (int i = list.Count; i <= index; i++)
            {
                list.Add(create(i));
            }
            return list[index];
        }

        public bool IsProgramValid { get; set; }

        public bool IsProgramInIl { get; set; }

        /// <summary>
        /// The task list that holds a unit, or null.
        /// </summary>
        public IList GetTaskPous(PouBase pou)
        {
            IList[] lists = { MastPous, PeriodicPous, EventPous, FreePous, UserFunctionPous, UserFunctionBlockPous };
            return lists.FirstOrDefault(l => l.Contains(pou));
        }

        private ObservableCollection<T> Track<T>(ObservableCollection<T> taskPous) where T : PouBase
        {
            taskPous.CollectionChanged += (sender, e) => OnTaskPousChanged(taskPous, e);
            return taskPous;
        }

        private void OnTaskPousChanged<T>(ObservableCollection<T> taskPous, NotifyCollectionChangedEventArgs e) where T : PouBase
        {
            if (e.OldItems != null)
            {
                foreach (PouBase pou in e.OldItems)
                {
                    if (!taskPous.Contains(pou))
                    {
                        Pous.Remove(pou);
                    }
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (var pou in Pous.OfType<T>().Where(p => !taskPous.Contains(p)).ToList())
                {
                    Pous.Remove(pou);
                }
            }
            foreach (var pou in taskPous.Where(p => !Pous.Contains(p)))
            {
                Pous.Add(pou);
            }
            for (int i = 0; i < taskPous.Count; i++)
            {
                taskPous[i].PouIndex = i + 1;
            }
        }
    }
}
