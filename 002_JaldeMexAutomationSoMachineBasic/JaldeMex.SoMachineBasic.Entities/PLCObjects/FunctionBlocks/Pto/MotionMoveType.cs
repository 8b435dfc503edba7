namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    /// <summary>
    /// The move a step of a motion task table makes.
    /// </summary>
    public enum MotionMoveType
    {
        MoveAbsolute,
        MoveRelative,
        MoveVelocity
    }
}
