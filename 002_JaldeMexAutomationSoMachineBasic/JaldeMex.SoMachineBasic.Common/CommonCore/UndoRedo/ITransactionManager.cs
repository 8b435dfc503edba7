using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo
{
    /// <summary>
    /// Keeps the changes made to the project so that they can be undone and redone.
    /// </summary>
    public interface ITransactionManager
    {
        /// <summary>
        /// While false, changes are not recorded.
        /// </summary>
        bool IsEnable { get; set; }

        bool CanUndo { get; }

        bool CanRedo { get; }

        /// <summary>
        /// The number of changes that can be undone.
        /// </summary>
        int UndoCount { get; }

        event EventHandler StateChanged;

        void Record(IUndoRedoCommand command);

        void Undo();

        void Redo();

        void Clear();
    }
}
