namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// State of a connected controller.
    /// </summary>
    public enum PlcStates
    {
        Unknown,
        Empty,
        Stopped,
        Running,
        Halted
    }
}
