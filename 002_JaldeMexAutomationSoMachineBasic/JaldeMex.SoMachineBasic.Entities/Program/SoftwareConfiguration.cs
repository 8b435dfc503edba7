using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// The program of a project: the MAST and FAST tasks, the POUs and the watch lists.
    /// </summary>
    public class SoftwareConfiguration
    {
        public SoftwareConfiguration()
        {
            MastTask = new TaskEntity { Name = "MAST", ScanMode = TaskScanMode.Cyclic, Period = 10, WatchdogPeriod = 250 };
            FastTask = new TaskEntity { Name = "FAST", ScanMode = TaskScanMode.Periodic, Period = 5, WatchdogPeriod = 250 };
            Pous = new ObservableCollection<PouBase>();
            WatchLists = new ObservableCollection<WatchListEntity>();
            UserFunctionPous = new ObservableCollection<UserFunctionPou>();
            UserFunctionBlockPous = new ObservableCollection<UserFunctionBlockPou>();
            GrafcetSteps = new ObservableCollection<GrafcetStep>(Enumerable.Range(0, DefaultGrafcetStepCount).Select(i => new GrafcetStep(i)));
        }

        public TaskEntity MastTask { get; private set; }

        public TaskEntity FastTask { get; private set; }

        public ObservableCollection<PouBase> Pous { get; private set; }

        /// <summary>
        /// The free POUs (subroutines) of the program.
        /// </summary>
        public IEnumerable<FreePou> AllSubroutines
        {
            get { return Pous.OfType<FreePou>(); }
        }

        /// <summary>
        /// The user functions of the project, kept apart from the task POUs.
        /// </summary>
        public ObservableCollection<UserFunctionPou> UserFunctionPous { get; private set; }

        public ObservableCollection<UserFunctionBlockPou> UserFunctionBlockPous { get; private set; }

        public ObservableCollection<WatchListEntity> WatchLists { get; private set; }

        /// <summary>
        /// Number of Grafcet step bits (%X0 to %X95) of a new program.
        /// </summary>
        public const int DefaultGrafcetStepCount = 96;

        /// <summary>
        /// The Grafcet step bits of the program's global variable list.
        /// </summary>
        public ObservableCollection<GrafcetStep> GrafcetSteps { get; private set; }

        public bool IsProgramValid { get; set; }

        public bool IsProgramInIl { get; set; }
    }
}
