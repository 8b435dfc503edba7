namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    /// <summary>
    /// A step of a motion task table: a move of the axis Pto (a %PTO address) at Velocity (Hz)
    /// with its ramps (Hz/ms), then, after Delay ms, step NextStep (-1: the table ends).
    /// </summary>
    public class MotionStep
    {
        public MotionStep()
        {
            NextStep = -1;
        }

        public int Index { get; set; }

        public string Pto { get; set; }

        public MotionMoveType MoveType { get; set; }

        /// <summary>Target (absolute) or distance (relative) in pulses; unused by a velocity move.</summary>
        public int Position { get; set; }

        public int Velocity { get; set; }

        public int Acceleration { get; set; }

        public int Deceleration { get; set; }

        public int Delay { get; set; }

        public int NextStep { get; set; }

        public string Comment { get; set; }

        public MotionStep Clone()
        {
            return (MotionStep)MemberwiseClone();
        }
    }
}
