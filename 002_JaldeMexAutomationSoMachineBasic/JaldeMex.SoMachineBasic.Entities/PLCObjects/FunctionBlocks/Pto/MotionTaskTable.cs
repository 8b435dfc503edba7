using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    /// <summary>
    /// A motion task table (%MT): the steps a motion task runs, in order.
    /// </summary>
    public class MotionTaskTable : BasePlcObject
    {
        public MotionTaskTable(int index)
        {
            Index = index;
            Address = "%MT" + index;
            MotionSteps = new List<MotionStep>();
        }

        public List<MotionStep> MotionSteps { get; private set; }
    }
}
