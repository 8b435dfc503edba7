namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    /// <summary>
    /// How a pulse train axis finds its origin; HomeMove is offered by some controllers only.
    /// </summary>
    public enum HomeMode
    {
        PositionSetting,
        LongReference,
        ShortReferenceReversal,
        ShortReferenceNoReversal,
        HomeMove
    }
}
