using System;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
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
        /// Shows the dragged address on the contact or coil under the pointer, if it fits there.
        /// </summary>
        void BeginPreviewDropConfiguration(DeviceBasedLadderElementViewModel element);

        /// <summary>
        /// Ends the preview: a refused one gives the element its operand back.
        /// </summary>
        void EndPreviewDropConfiguration(bool accepted);

        void CommitDropConfiguration(Guid rungId);

        /// <summary>The PLC object of the dragged address; null when the project has none.</summary>
        BasePlcObject BasePlcObject { get; }

        void BeginPreviewDropFunctionBlock();

        /// <summary>Follows the block element under the pointer: none means it cannot be dropped there.</summary>
        void DragOverFunctionBlock(LadderElementViewModel element);

        void EndPreviewDropFunctionBlock();

        /// <summary>Accepts the dropped block; the drag stays known until the next one begins.</summary>
        void CommitDropFunctionBlock();

        /// <summary>Takes the cursor the ladder shows while dragging (a WPF Cursor): the "No" cursor means the drop is refused.</summary>
        void UpdateMouseStatus(object cursor);
    }
}
