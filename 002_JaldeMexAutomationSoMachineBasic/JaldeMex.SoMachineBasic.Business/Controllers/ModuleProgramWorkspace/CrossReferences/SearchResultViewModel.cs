using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences
{
    /// <summary>
    /// A place where an object is used: the rung of a POU, the operand found there, and the
    /// object with the view of the program tree that configures it.
    /// </summary>
    public class SearchResultViewModel
    {
        /// <summary>A use found in that rung, which identifies where it is (a POU may have no name).</summary>
        public SearchResultViewModel(string pouName, int rungIndex, string expression, BasePlcObject baseObject, ProgramTreeItemType treeItemType, RungEntity rung)
        {
            Rung = rung;
            PouName = pouName;
            RungIndex = rungIndex;
            Expression = expression;
            BaseObject = baseObject;
            TreeItemType = treeItemType;
        }

        public string PouName { get; private set; }

        /// <summary>The rung of the use; null for the object itself.</summary>
        public RungEntity Rung { get; private set; }

        /// <summary>The rung index, from 0; -1 for the object itself.</summary>
        public int RungIndex { get; private set; }

        /// <summary>The operand as the program writes it (the address of a bit or member too).</summary>
        public string Expression { get; private set; }

        public BasePlcObject BaseObject { get; private set; }

        public string BaseObjectAddress
        {
            get { return BaseObject == null ? Expression : BaseObject.Address; }
        }

        public string Symbol
        {
            get { return BaseObject == null ? null : BaseObject.Symbol; }
        }

        public string Comment
        {
            get { return BaseObject == null ? null : BaseObject.Comment; }
        }

        /// <summary>The item of the program tree whose view configures the object.</summary>
        public ProgramTreeItemType TreeItemType { get; private set; }

        /// <summary>
        /// The program tree item of the objects of an address (Configuration or PortEthernetMaster
        /// for the objects of the I/O scanner, by the port that scans them).
        /// </summary>
        public static ProgramTreeItemType GetTreeItemType(string address, bool scannedBySerialLine)
        {
            var a = (address ?? string.Empty).ToUpperInvariant();
            Func<string, bool> kind = p => a.StartsWith(p, StringComparison.Ordinal) && a.Length > p.Length && char.IsDigit(a[p.Length]);
            if (kind("%IWN") || kind("%QWN") || kind("%IN") || kind("%QN"))
                return scannedBySerialLine ? ProgramTreeItemType.Configuration : ProgramTreeItemType.PortEthernetMaster;
            if (kind("%IWM")) return ProgramTreeItemType.InputWordM;
            if (kind("%QWM")) return ProgramTreeItemType.OutputWordM;
            if (kind("%IWE")) return ProgramTreeItemType.InputWordE;
            if (kind("%QWE")) return ProgramTreeItemType.OutputWordE;
            if (kind("%IW")) return ProgramTreeItemType.IoScanningAnalogInputNode;
            if (kind("%QW")) return ProgramTreeItemType.IoScanningAnalogOutputNode;
            if (kind("%I")) return ProgramTreeItemType.IoScanningDigitalInputNode;
            if (kind("%Q")) return ProgramTreeItemType.IoScanningDigitalOutputNode;
            if (kind("%KW") || kind("%KD") || kind("%KF")) return ProgramTreeItemType.ConstantWords;
            if (kind("%MW") || kind("%MD") || kind("%MF")) return ProgramTreeItemType.MemoryWord;
            if (kind("%M")) return ProgramTreeItemType.MemoryBit;
            if (kind("%SW")) return ProgramTreeItemType.SystemWord;
            if (kind("%S")) return ProgramTreeItemType.SystemBit;
            if (kind("%X")) return ProgramTreeItemType.GrafcetStep;
            if (kind("%TM")) return ProgramTreeItemType.Timer;
            if (kind("%C")) return ProgramTreeItemType.Counter;
            if (kind("%DR")) return ProgramTreeItemType.Drum;
            if (kind("%PID")) return ProgramTreeItemType.Pid;
            if (kind("%SCH")) return ProgramTreeItemType.ScheduleBlock;
            return ProgramTreeItemType.NotMappableToIO;
        }
    }
}
