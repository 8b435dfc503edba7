namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// The edge on which an input or a counter threshold starts its event subroutine; None starts none.
    /// </summary>
    public enum TriggerEventTypeEnum
    {
        None,
        RisingEdge,
        FallingEdge,
        BothEdges
    }
}
