using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.DataLogging
{
    /// <summary>
    /// The data logging block %DATALOGn: each record it writes holds the values of the recorded
    /// objects, in order; the file keeps at most MaxRecords records.
    /// </summary>
    public class DataLoggingBlock : FunctionBlockBase
    {
        /// <summary>Most objects in one record.</summary>
        public const int MaxRecordedObjects = 16;

        public DataLoggingBlock()
            : this(0)
        {
        }

        public DataLoggingBlock(int index)
            : base(ProgramElementTypes.dataLoggingBlock, "%DATALOG", index,
                new FunctionBlockParameter("MaxRecords", 100, 1, 10000, AccessRight.ReadOnly))
        {
            RecordedObjects = new List<string>();
        }

        /// <summary>The addresses of the objects written in each record.</summary>
        public IList<string> RecordedObjects { get; private set; }
    }
}
