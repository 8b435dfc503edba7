using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;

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

        /// <summary>
        /// Raised when a dragged address is dropped on a contact or coil: the rung id and element.
        /// </summary>
        event EventHandler<ConfigurationDroppedEventArgs> ConfigurationDropped;

        /// <summary>
        /// Shows the dragged address on the contact or coil under the pointer, if it fits there.
        /// </summary>
        void BeginPreviewDropConfiguration(DeviceBasedLadderElementViewModel element);

        /// <summary>
        /// Ends the preview: a refused one gives the element its operand back.
        /// </summary>
        void EndPreviewDropConfiguration(bool accepted);

        void CommitDropConfiguration(Guid rungId);
    }
}
