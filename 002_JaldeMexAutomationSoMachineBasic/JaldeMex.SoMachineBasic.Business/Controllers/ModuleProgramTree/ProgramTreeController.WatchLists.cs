using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree
{
    public partial class ProgramTreeController
    {
        #region Watch lists

        private IList<WatchListEntity> SelectedWatchListEntities
        {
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
            var names = new HashSet<string>(Software.WatchLists.Select(w => w.Name), StringComparer.OrdinalIgnoreCase);
            int number = 0;
            while (names.Contains(string.Format(CultureInfo.InvariantCulture, "WatchList{0}", number)))
            {
                number++;
            }
            var watchList = new WatchListEntity { Name = string.Format(CultureInfo.InvariantCulture, "WatchList{0}", number) };
            Action redo = () => Software.WatchLists.Add(watchList);
            Action undo = () => Software.WatchLists.Remove(watchList);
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
            var removed = SelectedWatchListEntities.Select(w => new KeyValuePair<int, WatchListEntity>(Software.WatchLists.IndexOf(w), w)).OrderBy(p => p.Key).ToList();
            Action redo = () =>
            {
                foreach (var watchList in removed)
                {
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

        public bool ExtractSelectedWatchListCommandCanExecute()
        {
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
