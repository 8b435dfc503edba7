namespace JaldeMex.Automation.SoMachineBasic.Business.Services.DragAndDrop
{
    /// <summary>
    /// Whether the dragged object may be dropped where the pointer is.
    /// </summary>
    public enum DragAndDropState
    {
        InitialState,
        CanDrag,
        CannotDrag
    }
}
