/*
 * Keeps an edited CPU behaviour setting (outputs keep their values on fallback) apart from the
 * project until it is saved. The nullable field holds a value only while the edit differs from the
 * project's setting, and the getter falls back to the project's setting otherwise. Saving writes
 * the edit to the project with an undo step; cancelling drops it.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The CPU behaviour view: its setting is edited apart and written to the project on save.
    /// </summary>
    public partial class ProgramWorkspaceController
    {
        private bool? _editedMaintainOnFallback;

        /// <summary>The outputs keep their values on fallback (the edited value until saved).</summary>
        public bool MaintainOnFallback
        {
            get { return _editedMaintainOnFallback ?? CurrentProject.SoftwareConfiguration.CpuBehavior.MaintainOnFallback; }
            set
            {
                // Setting the project's own value clears the edit, so save and cancel are disabled
                // again: with the stored value false, setting true keeps true, and setting false
                // afterwards leaves null.
                _editedMaintainOnFallback = value == CurrentProject.SoftwareConfiguration.CpuBehavior.MaintainOnFallback ? (bool?)null : value;
                RaisePropertyChanged("MaintainOnFallback");
            }
        }

        public bool SaveCpuBehaviorCommandCanExecute()
        {
            return _editedMaintainOnFallback.HasValue && ApplicationContext.CanEditConfiguration;
        }

        /// <summary>Writes the edited setting to the project, as one undo step.</summary>
        public void SaveCpuBehaviorCommandExecute()
        {
            if (!SaveCpuBehaviorCommandCanExecute())
            {
                return;
            }
            var behavior = CurrentProject.SoftwareConfiguration.CpuBehavior;
            bool value = _editedMaintainOnFallback.Value;
            // Cleared before the write so the getter returns the newly stored value when the
            // change is raised.
            _editedMaintainOnFallback = null;
            behavior.MaintainOnFallback = value;
            // Undo writes !value: an edit exists only when it differs from the stored value, so
            // the value before the save is always its negation.
            TransactionManager.Record(new UndoRedoCommand("CPU behavior",
                () => { behavior.MaintainOnFallback = !value; RaisePropertyChanged("MaintainOnFallback"); },
                () => { behavior.MaintainOnFallback = value; RaisePropertyChanged("MaintainOnFallback"); }));
            RaisePropertyChanged("MaintainOnFallback");
        }

        public bool CancelCpuBehaviorCommandCanExecute()
        {
            return _editedMaintainOnFallback.HasValue;
        }

        public void CancelCpuBehaviorCommandExecute()
        {
            _editedMaintainOnFallback = null;
            RaisePropertyChanged("MaintainOnFallback");
        }
    }
}
