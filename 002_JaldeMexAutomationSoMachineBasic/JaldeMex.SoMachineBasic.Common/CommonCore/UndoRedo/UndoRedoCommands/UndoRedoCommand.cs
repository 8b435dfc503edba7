using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands
{
    /// <summary>
    /// A change given by the two actions that take it back and do it again.
    /// </summary>
    public class UndoRedoCommand : IUndoRedoCommand
    {
        private readonly Action _undo;
        private readonly Action _redo;

        public UndoRedoCommand(string description, Action undo, Action redo)
        {
            if (undo == null) throw new ArgumentNullException("undo");
            if (redo == null) throw new ArgumentNullException("redo");
            Description = description;
            _undo = undo;
            _redo = redo;
        }

        public string Description { get; private set; }

        public void Undo()
        {
            _undo();
        }

        public void Redo()
        {
            _redo();
        }
    }
}
