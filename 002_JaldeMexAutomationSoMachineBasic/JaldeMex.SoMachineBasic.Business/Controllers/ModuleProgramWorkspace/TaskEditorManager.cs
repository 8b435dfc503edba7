/*
 * Keeps a clone of the project's task for a view to edit, leaving the project's task alone until
 * Apply. IsModified compares the clone's settings with the source's. Apply copies the clone's
 * settings into the source, then replaces the clone with a fresh copy of the source, and can
 * record an undo/redo step. Cancel only re-clones the source. Each of these swaps in a new Task
 * instance and raises PropertyChanged("Task"), so views must rebind to it rather than hold on to
 * the old copy.
 */
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// Edits a copy of a task's settings: Apply writes them into the project (one undoable
    /// change), Cancel takes the project's settings back.
    /// </summary>
    public class TaskEditorManager : INotifyPropertyChanged
    {
        private TaskEntity _task;

        public TaskEditorManager(TaskEntity source)
        {
            Source = source;
            _task = source.Clone();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The task of the project.
        /// </summary>
        public TaskEntity Source { get; private set; }

        /// <summary>
        /// The copy the view edits.
        /// </summary>
        public TaskEntity Task
        {
            get { return _task; }
            private set
            {
                _task = value;
                OnPropertyChanged("Task");
            }
        }

        public bool IsModified
        {
            get { return !Task.HasSameSettings(Source); }
        }

        public void Apply(ITransactionManager transactionManager)
        {
            // Both snapshots are cloned before anything is copied, so undo and redo restore fixed
            // values even if Source or Task change afterwards.
            var oldSettings = Source.Clone();
            var newSettings = Task.Clone();
            Source.CopyFrom(newSettings);
            // After this, Task is a fresh clone equal to Source, so IsModified is false.
            Reload();
            // With a null transaction manager, the change is still applied but cannot be undone.
            if (transactionManager != null)
            {
                // Undo and redo both reload, so any edits not yet applied in the copy are thrown
                // away.
                transactionManager.Record(new UndoRedoCommand("Task " + Source.Name,
                    () => { Source.CopyFrom(oldSettings); Reload(); },
                    () => { Source.CopyFrom(newSettings); Reload(); }));
            }
        }

        public void Cancel()
        {
            Reload();
        }

        private void Reload()
        {
            Task = Source.Clone();
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
