/*
 * Keeps undo and redo stacks of commands. Record pushes a new command, while Undo and Redo each
 * run one command and then move it to the other stack. Every change to the stacks raises
 * StateChanged.
 */
using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo
{
    /// <summary>
    /// Undo and redo stacks of the changes made to the project. A new change empties the redo
    /// stack; the changes made while undoing or redoing are not recorded.
    /// </summary>
    public class TransactionManager : ITransactionManager
    {
        private readonly Stack<IUndoRedoCommand> _undoStack = new Stack<IUndoRedoCommand>();
        private readonly Stack<IUndoRedoCommand> _redoStack = new Stack<IUndoRedoCommand>();
        /// <summary>
        /// True only while Replay runs a command, so any changes that command itself records are
        /// ignored instead of being pushed and clearing the redo stack.
        /// </summary>
        private bool _isReplaying;

        public TransactionManager()
        {
            IsEnable = true;
        }

        public bool IsEnable { get; set; }

        public bool CanUndo
        {
            get { return _undoStack.Count > 0; }
        }

        public bool CanRedo
        {
            get { return _redoStack.Count > 0; }
        }

        public int UndoCount
        {
            get { return _undoStack.Count; }
        }

        public event EventHandler StateChanged;

        public void Record(IUndoRedoCommand command)
        {
            // IsEnable only stops recording; Undo and Redo still work while it is false.
            if (command == null || !IsEnable || _isReplaying)
            {
                return;
            }
            _undoStack.Push(command);
            // For example, after recording A and B and undoing B, recording C drops B for good.
            _redoStack.Clear();
            OnStateChanged();
        }

        public void Undo()
        {
            if (CanUndo)
            {
                var command = _undoStack.Pop();
                // If the command throws, it has already been popped and is not pushed to the redo
                // stack, and StateChanged is not raised; Redo behaves the same way.
                Replay(command.Undo);
                _redoStack.Push(command);
                OnStateChanged();
            }
        }

        public void Redo()
        {
            if (CanRedo)
            {
                var command = _redoStack.Pop();
                Replay(command.Redo);
                _undoStack.Push(command);
                OnStateChanged();
            }
        }

        public void Clear()
        {
            _undoStack.Clear();
            _redoStack.Clear();
            // Raised even when both stacks were already empty.
            OnStateChanged();
        }

        private void Replay(Action action)
        {
            _isReplaying = true;
            try
            {
                action();
            }
            finally
            {
                // Reset even when the command throws, so recording resumes afterwards.
                _isReplaying = false;
            }
        }

        private void OnStateChanged()
        {
            var handler = StateChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
