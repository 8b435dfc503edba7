/*
 * Turns the program tree's commands into changes of the project. Unit commands act on the units
 * selected in ProgramWorkspaceController: adding and pasting are handed to it, while deleting and
 * moving change the task list directly. Rung commands pass to the IlLadderController of the
 * selected unit. Each ...CanExecute method decides whether its ...Execute counterpart may run, and
 * the Execute methods assume it returned true, since they read the selection without checking it
 * again. The changes made here are applied once and then recorded in the ITransactionManager as an
 * UndoRedoCommand whose redo and undo delegates work over the same captured lists. Project events
 * clear the selection before a project loads and the undo history after it has loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree
{
    /// <summary>
    /// The program tree's changes to the program: units of the tasks (add, delete, move,
    /// copy, cut, paste) and rungs of the selected IL/Ladder unit (add, insert, delete, move,
    /// copy, cut, paste), each recorded for undo. The units are the ones selected in the
    /// program workspace, the rungs the ones selected in its selected unit.
    /// </summary>
    public partial class ProgramTreeController : INotifyPropertyChanged
    {
        /// <summary>
        /// Resolves its dependencies through the service locator; the workspace controller comes
        /// through an as cast, so it is null when the registered IProgramWorkspaceController is of
        /// another type.
        /// </summary>
        public ProgramTreeController()
            : this(ServiceLocator.Current.GetInstance<ISoMachineBasicContext>(), ServiceLocator.Current.GetInstance<ITransactionManager>(),
                ServiceLocator.Current.GetInstance<IProgramWorkspaceController>() as ProgramWorkspaceController)
        {
        }

        public ProgramTreeController(ISoMachineBasicContext context, ITransactionManager transactionManager, ProgramWorkspaceController programController)
        {
            Context = context;
            TransactionManager = transactionManager;
            ProgramController = programController;
            // These subscriptions dereference CurrentProject, so the context must already hold a
            // project when the controller is built.
            CurrentProject.NewProjectLoading += OnCurrentProjectLoading;
            CurrentProject.NewProjectLoaded += OnCurrentProjectLoaded;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ISoMachineBasicContext Context { get; private set; }

        public ProjectDescriptor CurrentProject
        {
            get { return Context.CurrentProject; }
        }

        public IApplicationContext ApplicationContext
        {
            get { return Context.ApplicationContext; }
        }

        public ITransactionManager TransactionManager { get; private set; }

        public ProgramWorkspaceController ProgramController { get; private set; }

        /// <summary>The project is not locked by its protection.</summary>
        public bool IsNotProtected
        {
            get { return ProgramController.IsNotProtected; }
        }

        /// <summary>
        /// Raised by the tree when a node's renaming box opens or closes; listeners subscribe through TextBoxEditionChanging.
        /// </summary>
        protected EventHandler<TextBoxEditionModeEventArgs> RenamingModeChanged;

        /// <summary>
        /// Subscribers are stored in the protected RenamingModeChanged delegate, so this class and
        /// its subclasses raise the event by invoking that field.
        /// </summary>
        public event EventHandler<TextBoxEditionModeEventArgs> TextBoxEditionChanging
        {
            add { RenamingModeChanged += value; }
            remove { RenamingModeChanged -= value; }
        }

        /// <summary>
        /// The view of the tree, asked for focus, watch-list windows and choices; null without a view.
        /// </summary>
        public Services.IProgramTreeView AttachedView { get; set; }

        private SoftwareConfiguration Software
        {
            get { return CurrentProject.SoftwareConfiguration; }
        }

        private bool CanEdit
        {
            get { return ApplicationContext.CanEditConfiguration; }
        }

        #region Units

        private IList<PouBase> SelectedPous
        {
            // Controllers with no unit are skipped; a new list is built on every read, so the
            // methods below take one snapshot into a local where they need it twice.
            get { return ProgramController.SelectedPouControllers.Where(c => c.Pou != null).Select(c => c.Pou).ToList(); }
        }

        private bool SelectedPousEditable
        {
            // An empty selection is never editable, and a single locked controller makes the whole
            // selection read-only.
            get { return CanEdit && ProgramController.SelectedPouControllers.Count > 0 && ProgramController.SelectedPouControllers.All(c => c.IsUnlocked); }
        }

        /// <summary>
        /// The task list holding every selected unit, or null when they lie in several.
        /// </summary>
        private IList SelectedPousTask
        {
            get
            {
                // The task lists are compared as objects, so units of one task give one entry: two
                // units of the free task give a count of 1 and that list, while a selection spread
                // over two tasks, or an empty one, gives null.
                var tasks = SelectedPous.Select(p => Software.GetTaskPous(p)).Distinct().ToList();
                return tasks.Count == 1 ? tasks[0] : null;
            }
        }

        public bool AddNewPouCommandCanExecute()
        {
            return CanEdit;
        }

        public void AddNewPouCommandExecute()
        {
            // -1 is passed as the position, as by every add and paste command of this class.
            ProgramController.AddNewMastPou(LanguageType.IlLadder, -1);
        }

        public bool AddNewGrafcetPouCommandCanExecute()
        {
            return CanEdit;
        }

        public void AddNewGrafcetPouCommandExecute()
        {
            ProgramController.AddNewMastPou(LanguageType.Grafcet, -1);
        }

        public bool AddNewFreePouCommandCanExecute()
        {
            return CanEdit;
        }

        public void AddNewFreePouCommandExecute()
        {
            ProgramController.AddNewFreePou(LanguageType.IlLadder, -1);
        }

        public void AddNewFreePouToEventOrFastCommandExecute(string eventAddress, bool isFast)
        {
            ProgramController.AddNewPouToEventOrFast(eventAddress, isFast);
        }

        public bool AddNewUserFunctionCommandCanExecute()
        {
            // User functions can be added only where the project's management level supports them;
            // user function blocks have their own check below.
            return CanEdit && Common.CommonCore.ManagementLevel.Supports.SupportsUdfPous(CurrentProject.ManagementLevel);
        }

        public void AddNewUserFunctionCommandExecute()
        {
            ProgramController.AddNewUserFunctionPou(LanguageType.IlLadder, -1);
        }

        public bool AddNewUserFunctionBlockCommandCanExecute()
        {
            return CanEdit && Common.CommonCore.ManagementLevel.Supports.SupportsUdfbPous(CurrentProject.ManagementLevel);
        }

        public void AddNewUserFunctionBlockCommandExecute()
        {
            ProgramController.AddNewUserFunctionBlockPou(LanguageType.IlLadder, -1);
        }

        public bool DeleteSelectedPousCommandCanExecute()
        {
            return SelectedPousEditable && SelectedPousTask != null;
        }

        /// <summary>
        /// Takes the selected units out of their task; undo puts them back in their places.
        /// </summary>
        public void DeleteSelectedPousCommandExecute()
        {
            // The task is read once and captured, so redo and undo keep working on the same list
            // after the selection changes.
            var task = SelectedPousTask;
            // Pairs each unit with its index before anything is removed and sorts ascending, which
            // lets undo rebuild the list by plain inserts: removing B and D (at 1 and 3) from
            // A,B,C,D leaves A,C; inserting B at 1, then D at 3, gives A,B,C,D again.
            var removed = SelectedPous.Select(p => new KeyValuePair<int, object>(task.IndexOf(p), p)).OrderBy(p => p.Key).ToList();
            Action redo = () =>
            {
                foreach (var pou in removed)
                {
                    task.Remove(pou.Value);
                }
                // After the units leave the task, the workspace releases what it held for removed
                // units; this runs again on each redo.
                ProgramController.ReleaseRemovedPous();
            };
            Action undo = () =>
            {
                foreach (var pou in removed)
                {
                    task.Insert(pou.Key, pou.Value);
                }
            };
            // The change is applied before it is recorded, so the recorded command starts in its
            // redone state.
            redo();
            TransactionManager.Record(new UndoRedoCommand("Delete POUs", undo, redo));
        }

        public bool MoveSelectedPousCommandCanExecute(int deltaIndex)
        {
            var task = SelectedPousTask;
            // A null task means no single list holds the selection, and moves happen only within
            // one list.
            return SelectedPousEditable && task != null && CanMove(task, SelectedPous.Cast<object>().ToList(), deltaIndex);
        }

        public void MoveSelectedPousCommandExecute(int deltaIndex)
        {
            // Relies on the can-execute check, because SelectedPousTask gives null when the
            // selection spans several tasks.
            MoveItems(SelectedPousTask, SelectedPous.Cast<object>().ToList(), deltaIndex, "Move POUs");
        }

        public bool CopySelectedPousCommandCanExecute()
        {
            // Copying does not need CanEdit, only a selection within one task whose controllers
            // are all unlocked.
            return SelectedPous.Count > 0 && SelectedPousTask != null && ProgramController.SelectedPouControllers.All(c => c.IsUnlocked);
        }

        /// <summary>
        /// Puts copies of the selected units on the clipboard, marked with the task they come from.
        /// </summary>
        public void CopySelectedPousCommandExecute()
        {
            var pous = SelectedPous;
            var task = SelectedPousTask;
            PouCopyPaste copy;
            // The copy type follows the task list the units come from, compared by reference.
            // Units outside the named lists are mast units, copied as Grafcet when any of them is
            // a GrafcetPou and as IL/Ladder otherwise. The type later tells the clipboard checks
            // below what is held.
            if (task == Software.PeriodicPous) copy = new PeriodicPouCopyPaste(pous);
            else if (task == Software.EventPous) copy = new EventPouCopyPaste(pous);
            else if (task == Software.FreePous) copy = new FreePouCopyPaste(pous);
            else if (task == Software.UserFunctionPous) copy = new UserFunctionPouCopyPaste(pous);
            else if (task == Software.UserFunctionBlockPous) copy = new UserFunctionBlockPouCopyPaste(pous);
            else if (pous.Any(p => p is GrafcetPou)) copy = new MastGrafcetPouCopyPaste(pous);
            else copy = new MastIlLadderPouCopyPaste(pous);
            ClipboardHelper.SetData(copy);
        }

        public bool CutSelectedPousCommandCanExecute()
        {
            // Cut needs both checks, so it is refused where copying is allowed but deletion is
            // not, such as when editing is off.
            return CopySelectedPousCommandCanExecute() && DeleteSelectedPousCommandCanExecute();
        }

        public void CutSelectedPousCommandExecute()
        {
            // The copy is taken first, while the units are still selected and in their task.
            CopySelectedPousCommandExecute();
            DeleteSelectedPousCommandExecute();
        }

        public bool GrafcetInClipboard()
        {
            // Compares the exact clipboard type, so only a MastGrafcetPouCopyPaste itself counts.
            return ClipboardHelper.GetClipboardType() == typeof(MastGrafcetPouCopyPaste);
        }

        public bool UserFunctionInClipboard()
        {
            return ClipboardHelper.GetClipboardType() == typeof(UserFunctionPouCopyPaste);
        }

        public bool UserFunctionBlockInClipboard()
        {
            return ClipboardHelper.GetClipboardType() == typeof(UserFunctionBlockPouCopyPaste);
        }

        public bool PastePousCommandCanExecute()
        {
            // Any PouCopyPaste enables pasting; which task accepts it is left to the workspace's
            // paste methods.
            return CanEdit && ClipboardHelper.GetData<PouCopyPaste>() != null;
        }

        public void PastePousCommandToMastExecute()
        {
            ProgramController.PastePousToMast(-1);
        }

        public void PastePousCommandToTaskFreeExecute()
        {
            ProgramController.PastePousToFree(-1);
        }

        public void PastePousToFastCommandExecute()
        {
            ProgramController.PastePousToFast();
        }

        public void PastePousToEventCommandExecute(string eventAddress)
        {
            ProgramController.PastePousToEvent(eventAddress, -1);
        }

        public void PastePousCommandToTaskUdfExecute()
        {
            ProgramController.PastePousToUserFunction(-1);
        }

        public void PastePousCommandToTaskUdfbExecute()
        {
            ProgramController.PastePousToUserFunctionBlockPou(-1);
        }

        public bool PastePousToUserFunctionCanExecute()
        {
            return PastePousCommandCanExecute() && UserFunctionInClipboard();
        }

        public void PastePousToUserFunctionExecute()
        {
            PastePousCommandToTaskUdfExecute();
        }

        public bool PastePousToUserFunctionBlockCanExecute()
        {
            return PastePousCommandCanExecute() && UserFunctionBlockInClipboard();
        }

        public void PastePousToUserFunctionBlockExecute()
        {
            PastePousCommandToTaskUdfbExecute();
        }

        #endregion

        #region Rungs

        private IlLadderController SelectedIlLadderController
        {
            // Null when the selected unit is not an IL/Ladder unit; the rung checks catch this
            // through SelectedUnitEditable.
            get { return ProgramController.SelectedPouController as IlLadderController; }
        }

        private bool SelectedUnitEditable
        {
            get
            {
                var controller = SelectedIlLadderController;
                // A unit holding any rung marked IsInitTemplateFunctionBlocks cannot be edited
                // from here, whatever its lock state.
                return CanEdit && controller != null && controller.IsUnlocked && !controller.Rungs.Any(r => r.IsInitTemplateFunctionBlocks);
            }
        }

        private int SelectedRungIndex
        {
            // Gives -1 when no rung is selected; paste-above is enabled only with a selected rung,
            // so it never passes -1 from here.
            get { return SelectedIlLadderController.Rungs.IndexOf(SelectedIlLadderController.SelectedRung); }
        }

        public bool AddNewRungCommandCanExecute()
        {
            return SelectedUnitEditable;
        }

        /// <summary>
        /// Adds an empty rung at the end of the selected unit and selects it.
        /// </summary>
        public void AddNewRungCommandExecute()
        {
            SelectedIlLadderController.AddNewRungCommandExecute();
        }

        public bool InsertRungCommandCanExecute()
        {
            return SelectedUnitEditable && SelectedIlLadderController.SelectedRung != null;
        }

        /// <summary>
        /// Adds an empty rung above the selected rung.
        /// </summary>
        public void InsertRungCommandExecute()
        {
            SelectedIlLadderController.InsertRungCommandExecute();
        }

        public bool DeleteSelectedRungsCommandCanExecute()
        {
            return SelectedUnitEditable && SelectedIlLadderController.SelectedRungs.Count > 0;
        }

        public void DeleteSelectedRungsCommandExecute()
        {
            SelectedIlLadderController.DeleteSelectedRungCommandExecute();
        }

        public bool MoveSelectedRungsCommandCanExecute(int deltaIndex)
        {
            // The selected controller decides whether its selected rungs can shift by deltaIndex.
            return SelectedUnitEditable && SelectedIlLadderController.MoveSelectedRungsCanExecute(deltaIndex);
        }

        public void MoveSelectedRungsCommandExecute(int deltaIndex)
        {
            SelectedIlLadderController.MoveSelectedRungs(deltaIndex);
        }

        public bool CopySelectedRungsCommandCanExecute()
        {
            // As with units, copying rungs does not need CanEdit, only an unlocked IL/Ladder unit
            // with selected rungs.
            return SelectedIlLadderController != null && SelectedIlLadderController.IsUnlocked && SelectedIlLadderController.SelectedRungs.Count > 0;
        }

        /// <summary>
        /// Puts copies of the selected rungs on the clipboard, in their order in the unit.
        /// </summary>
        public void CopySelectedRungsCommandExecute()
        {
            ClipboardHelper.SetData(new RungCopyPaste(SelectedIlLadderController.SelectedRungs.Select(r => r.Entity)));
        }

        public bool CutSelectedRungsCommandCanExecute()
        {
            return CopySelectedRungsCommandCanExecute() && DeleteSelectedRungsCommandCanExecute();
        }

        public void CutSelectedRungsCommandExecute()
        {
            CopySelectedRungsCommandExecute();
            // The copy is taken first, so the clipboard holds the rungs before they are deleted.
            DeleteSelectedRungsCommandExecute();
        }

        public bool PasteRungsCommandCanExecute()
        {
            return SelectedUnitEditable && ClipboardHelper.GetData<RungCopyPaste>() != null;
        }

        /// <summary>
        /// Adds copies of the rungs on the clipboard at the end of the selected unit, so the
        /// clipboard can be pasted again.
        /// </summary>
        public void PasteRungsCommandExecute()
        {
            // Each paste clones the clipboard rungs, so the unit never receives the objects kept
            // on the clipboard and a second paste adds fresh copies; -1 places them at the end.
            SelectedIlLadderController.InsertRungs(-1, ClipboardHelper.GetData<RungCopyPaste>().Rungs.Select(r => r.Clone()).ToList(), "Paste rungs");
        }

        public bool PasteRungsAboveSelectedRungCommandCanExecute()
        {
            return PasteRungsCommandCanExecute() && SelectedIlLadderController.SelectedRung != null;
        }

        public void PasteRungsAboveSelectedRungCommandExecute()
        {
            // The selected rung's index is the insertion point, so the pasted rungs push it down:
            // with the rung at 2 selected and two rungs pasted, they take 2 and 3 and the selected
            // rung moves to 4.
            SelectedIlLadderController.InsertRungs(SelectedRungIndex, ClipboardHelper.GetData<RungCopyPaste>().Rungs.Select(r => r.Clone()).ToList(), "Paste rungs");
        }

        #endregion

        #region Moves

        /// <summary>
        /// Items move together by deltaIndex places; none may leave the list.
        /// </summary>
        private static bool CanMove(IList list, IList<object> items, int deltaIndex)
        {
            // An empty selection or a zero shift is not a move.
            if (items.Count == 0 || deltaIndex == 0)
            {
                return false;
            }
            var indexes = items.Select(i => list.IndexOf(i)).ToList();
            // Every item must be in the list and the block must stay inside it: items at 3 and 4
            // of a 5-item list with deltaIndex 1 give a maximum of 5, which is not below 5, so the
            // move is refused.
            return indexes.All(i => i >= 0) && indexes.Min() + deltaIndex >= 0 && indexes.Max() + deltaIndex < list.Count;
        }

        private void MoveItems(IList list, IList<object> items, int deltaIndex, string description)
        {
            // Undo moves the same items by the opposite shift, which puts them back because Move
            // keeps their relative order.
            Action redo = () => Move(list, items, deltaIndex);
            Action undo = () => Move(list, items, -deltaIndex);
            redo();
            TransactionManager.Record(new UndoRedoCommand(description, undo, redo));
        }

        private static void Move(IList list, IList<object> items, int deltaIndex)
        {
            // The item nearest the end it moves to goes first, so the items keep their order.
            var ordered = items.OrderBy(i => list.IndexOf(i) * -Math.Sign(deltaIndex)).ToList();
            // The list's runtime type must have a public method named Move taking the old and new
            // index, such as ObservableCollection<T>.Move; it is found by reflection.
            var move = list.GetType().GetMethod("Move");
            // For deltaIndex 1 and items at 2 and 3, the item at 3 goes to 4 first, then the one
            // at 2 goes to 3; moving the one at 2 first would only swap the two selected items.
            foreach (var item in ordered)
            {
                // Each index is read just before its move, since earlier moves may have shifted
                // it.
                int index = list.IndexOf(item);
                move.Invoke(list, new object[] { index, index + deltaIndex });
            }
        }

        #endregion

        #region Project

        /// <summary>
        /// The units of the project being closed leave the selection and the undo history.
        /// </summary>
        protected virtual void OnCurrentProjectLoading(object sender, ProjectLoadedEventArgs args)
        {
            ProgramController.SelectPou(null);
        }

        protected virtual void OnCurrentProjectLoaded(object sender, ProjectLoadedEventArgs args)
        {
            // Cleared after loading, so no recorded undo or redo delegate, with its captured lists
            // of the closed project, remains to be run.
            TransactionManager.Clear();
        }

        #endregion

        public void RaisePropertyChanged(string propertyName)
        {
            // The local copy keeps a handler removed between the null check and the call from
            // causing a call on null.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            // The lambda body must be a member access: () => IsNotProtected gives
            // "IsNotProtected", and any other body makes the cast throw InvalidCastException.
            RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);
        }
    }
}
