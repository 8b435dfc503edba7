using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree
{
    public partial class ProgramTreeController
    {
        #region Free units assigned to the FAST task and to events

        private IEnumerable<TaskEntity> SubroutineTasks
        {
            get { return new[] { Software.FastTask }.Concat(Software.EventTasks); }
        }

        /// <summary>
        /// The free units that no task (FAST or event) runs yet.
        /// </summary>
        public IList<FreePou> UnassignedFreePous
        {
            get
            {
                var used = SubroutineTasks.Where(t => t.SubroutineNumber.HasValue).Select(t => t.SubroutineNumber.Value).ToList();
                return Software.AllSubroutines.Where(p => !used.Contains(p.Number)).ToList();
            }
        }

        public bool AssignFreePouCommandCanExecute()
        {
            return CanEdit && UnassignedFreePous.Count > 0;
        }

        /// <summary>
        /// Lets the user pick an unassigned free unit and gives it to the FAST task (no address) or
        /// to the event of that address; undo takes it back.
        /// </summary>
        public void AssignFreePouCommandExecute(string eventAddress = null)
        {
            var chosen = AttachedView != null ? AttachedView.AskFreePouSelection(UnassignedFreePous, null) : null;
            if (chosen == null)
            {
                return;
            }
            var task = eventAddress == null ? Software.FastTask : Software.EventTasks.FirstOrDefault(t => t.Name == eventAddress);
            var added = task == null;
            if (added)
            {
                task = new TaskEntity { Name = eventAddress };
            }
            var before = task.SubroutineNumber;
            Action redo = () =>
            {
                task.SubroutineNumber = chosen.Number;
                if (added)
                {
                    Software.EventTasks.Add(task);
                }
            };
            Action undo = () =>
            {
                task.SubroutineNumber = before;
                if (added)
                {
                    Software.EventTasks.Remove(task);
                }
            };
            redo();
            TransactionManager.Record(new UndoRedoCommand("Assign free POU", undo, redo));
        }

        public bool UnassignFreePouCommandForFastTaskCanExecute()
        {
            return Software.FastTask.SubroutineNumber.HasValue;
        }

        public bool UnassignFreePouCommandForEventCanExecute()
        {
            return Software.EventTasks.Any(t => t.SubroutineNumber.HasValue);
        }

        /// <summary>
        /// The tasks that ran the subroutine no longer run it; the unit stays among the free ones.
        /// </summary>
        public void UnassignFreePouCommandExecute(Subroutine subroutine)
        {
            if (subroutine == null)
            {
                return;
            }
            var tasks = SubroutineTasks.Where(t => t.SubroutineNumber == subroutine.Number).ToList();
            Action redo = () => tasks.ForEach(t => t.SubroutineNumber = null);
            Action undo = () => tasks.ForEach(t => t.SubroutineNumber = subroutine.Number);
            redo();
            TransactionManager.Record(new UndoRedoCommand("Unassign free POU", undo, redo));
        }

        #endregion
    }
}
