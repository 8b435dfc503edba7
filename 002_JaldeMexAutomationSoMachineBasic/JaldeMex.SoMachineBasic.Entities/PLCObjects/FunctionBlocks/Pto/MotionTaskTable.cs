using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    /// <summary>
    /// A motion task table %MTn: the chained moves a motion task block runs on pulse outputs.
    /// </summary>
    public class MotionTaskTable : BasePlcObject
    {
        public const int MaxSteps = 16;

        public MotionTaskTable(int index)
        {
            Index = index;
            Address = "%MT" + index;
            MotionSteps = new List<MotionStep>();
        }

        public List<MotionStep> MotionSteps { get; private set; }
    }
}
