/*
 * Runs the watch list commands of the program tree: add, delete, copy, cut, paste and open in a
 * separate window. Each editing command applies its change at once by calling its redo action,
 * then records the undo and redo pair with TransactionManager so the same closures can replay the
 * change later. The selection comes from the watch list controller and is filtered to lists still
 * in the project. Copy and paste go through the clipboard as a WatchListCopyPaste.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree
{
    public partial class ProgramTreeController
    {
        #region Watch lists

        private IList<WatchListEntity> SelectedWatchListEntities
        {
            // Selected lists whose entities are no longer in Software.WatchLists are dropped.
            // ToList takes a snapshot, so later changes to the project do not alter the result.
            get { return ProgramController.WatchListController.SelectedWatchLists.Select(w => w.Entity).Where(Software.WatchLists.Contains).ToList(); }
        }

        public bool AddNewWatchListCommandCanExecute()
        {
            return CanEdit;
        }

        /// <summary>
        /// Adds a watch list at the end, named "WatchList" with the first number no list has yet,
        /// and selects it; undo takes it out again.
        /// </summary>
        public void AddNewWatchListCommandExecute()
        {
            // Names are compared without regard to case, so an existing "watchlist0" also blocks
            // "WatchList0".
            var names = new HashSet<string>(Software.WatchLists.Select(w => w.Name), StringComparer.OrdinalIgnoreCase);
            int number = 0;
            // The search stops at the first free number. With WatchList0 and WatchList1 taken the
            // new list is WatchList2, and with WatchList0 and WatchList2 taken it is WatchList1.
            while (names.Contains(string.Format(CultureInfo.InvariantCulture, "WatchList{0}", number)))
            {
                number++;
            }
            var watchList = new WatchListEntity { Name = string.Format(CultureInfo.InvariantCulture, "WatchList{0}", number) };
            Action redo = () => Software.WatchLists.Add(watchList);
            Action undo = () => Software.WatchLists.Remove(watchList);
            // The change is applied here. Redo adds the same entity instance again, so its Id
            // stays the same across undo and redo.
            redo();
            TransactionManager.Record(new UndoRedoCommand("Add watch list", undo, redo));
            var watchListController = ProgramController.WatchListController;
            watchListController.SelectWatchList(watchListController.GetWatchListViewModel(watchList.Id), false);
        }

        public bool DeleteSelectedWatchListCommandCanExecute()
        {
            return CanEdit && SelectedWatchListEntities.Count > 0;
        }

        /// <summary>
        /// Takes the selected watch lists out of the project; undo puts them back in their places.
        /// </summary>
        public void DeleteSelectedWatchListCommandExecute()
        {
            // Each list is paired with its index and the pairs are sorted by index, so undo puts
            // them back in rising order. For example, removing B and D from [A, B, C, D] leaves
            // [A, C]; undo inserts B at 1 to give [A, B, C] and then D at 3 to give [A, B, C, D].
            var removed = SelectedWatchListEntities.Select(w => new KeyValuePair<int, WatchListEntity>(Software.WatchLists.IndexOf(w), w)).OrderBy(p => p.Key).ToList();
            Action redo = () =>
            {
                foreach (var watchList in removed)
                {
                    // Lists are removed by reference, so the stored indices play no part in redo.
                    Software.WatchLists.Remove(watchList.Value);
                }
            };
            Action undo = () =>
            {
                foreach (var watchList in removed)
                {
                    Software.WatchLists.Insert(watchList.Key, watchList.Value);
                }
            };
            redo();
            TransactionManager.Record(new UndoRedoCommand("Delete watch lists", undo, redo));
        }

        public bool CopySelectedWatchListsCommandCanExecute()
        {
            return SelectedWatchListEntities.Count > 0;
        }

        public void CopySelectedWatchListsCommandExecute()
        {
            // The clipboard receives the current selection as a snapshot.
            ClipboardHelper.SetData(new WatchListCopyPaste(SelectedWatchListEntities));
        }

        public bool CutSelectedWatchListsCommandCanExecute()
        {
            // A cut needs both a selection and the right to edit, because it both copies and
            // deletes.
            return CopySelectedWatchListsCommandCanExecute() && DeleteSelectedWatchListCommandCanExecute();
        }

        public void CutSelectedWatchListsCommandExecute()
        {
            // The copy runs first, so the clipboard holds the lists before they are removed.
            CopySelectedWatchListsCommandExecute();
            DeleteSelectedWatchListCommandExecute();
        }

        public bool PasteWatchListCanExecute()
        {
            // Pasting is offered only when the clipboard holds a WatchListCopyPaste.
            return CanEdit && ClipboardHelper.GetClipboardType() == typeof(WatchListCopyPaste);
        }

        /// <summary>
        /// Adds copies of the watch lists on the clipboard at the end; a name already used gets
        /// "_1", "_2"... Undo takes them out again.
        /// </summary>
        public void PasteWatchListExecute()
        {
            var names = new HashSet<string>(Software.WatchLists.Select(w => w.Name), StringComparer.OrdinalIgnoreCase);
            var pasted = new List<WatchListEntity>();
            foreach (var watchList in ClipboardHelper.GetData<WatchListCopyPaste>().WatchLists)
            {
                // Each list is copied, so the pasted lists are new entities, separate from the
                // clipboard data.
                var copy = WatchListCopyPaste.Copy(watchList);
                // The suffix is always built from the original name, not added onto the last
                // attempt. If "Temp" and "Temp_1" are taken, the copy becomes "Temp_2". Comparison
                // ignores case, as in names.
                for (int i = 1; names.Contains(copy.Name); i++)
                {
                    copy.Name = string.Format(CultureInfo.InvariantCulture, "{0}_{1}", watchList.Name, i);
                }
                // Each new name is added to the set, so two lists on the clipboard with the same
                // name still get different names.
                names.Add(copy.Name);
                pasted.Add(copy);
            }
            // Pasted lists go to the end, in clipboard order; undo removes the same instances.
            Action redo = () => pasted.ForEach(Software.WatchLists.Add);
            Action undo = () => pasted.ForEach(w => Software.WatchLists.Remove(w));
            redo();
            TransactionManager.Record(new UndoRedoCommand("Paste watch lists", undo, redo));
        }

        public bool ExtractSelectedWatchListCommandCanExecute()
        {
            // The command needs an attached view and exactly one selected list.
            return AttachedView != null && SelectedWatchListEntities.Count == 1;
        }

        /// <summary>
        /// Opens the selected watch list in a window of its own.
        /// </summary>
        public void ExtractSelectedWatchListCommandExecute()
        {
            AttachedView.ExtractWatchListView(SelectedWatchListEntities[0].Id);
        }

        #endregion
    }
}
