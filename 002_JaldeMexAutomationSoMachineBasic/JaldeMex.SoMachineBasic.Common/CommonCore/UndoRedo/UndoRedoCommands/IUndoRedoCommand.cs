namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands
{
    /// <summary>
    /// A change that the transaction manager can take back and do again.
    /// </summary>
    public interface IUndoRedoCommand
    {
        string Description { get; }

        void Undo();

        void Redo();
    }
}
