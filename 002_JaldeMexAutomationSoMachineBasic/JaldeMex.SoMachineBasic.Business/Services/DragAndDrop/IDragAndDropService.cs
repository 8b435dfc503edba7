namespace JaldeMex.Automation.SoMachineBasic.Business.Services.DragAndDrop
{
    /// <summary>
    /// The object dragged from a workspace grid into the program: a configured object (an
    /// address given to a contact or coil) or a function block instance (placed as a block).
    /// </summary>
    public interface IDragAndDropService
    {
        string DraggedAddress { get; }

        bool IsDraggingConfiguration { get; }

        bool IsDraggingFunctionBlock { get; }

        DragAndDropState DragAndDropState { get; set; }

        void InitializeDragObject(string address);

        void EndDrag();
    }
}
