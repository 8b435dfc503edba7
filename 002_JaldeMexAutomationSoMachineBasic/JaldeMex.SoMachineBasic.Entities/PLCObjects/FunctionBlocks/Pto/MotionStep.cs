namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    /// <summary>
    /// A step of a motion task table: the pulse train output it moves.
    /// </summary>
    public class MotionStep
    {
        /// <summary>
        /// Address of the pulse train output (%PTO0); empty while none is chosen.
        /// </summary>
        public string Pto { get; set; }
    }
}
