using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree
{
    public partial class ProgramTreeController
    {
        #region Watch lists import/export

        protected bool ExportSelectedWatchListsCanExecute()
        {
            return ProgramController.AttachedView != null && SelectedWatchListEntities.Count > 0;
        }

        /// <summary>
        /// Writes the selected watch lists as CSV files to the folder the user picks.
        /// </summary>
        protected void ExportSelectedWatchListsExecute()
        {
            var directory = ProgramController.AttachedView.GetDirectoryPath();
            if (directory != null)
            {
                ProgramController.ExportWatchLists(SelectedWatchListEntities, directory);
            }
        }

        protected bool ExportAllWatchListsCommandCanExecute()
        {
            return ProgramController.AttachedView != null && Software.WatchLists.Count > 0;
        }

        /// <summary>
        /// Opens the export popup, where the folder and headers are chosen for every watch list.
        /// </summary>
        protected void ExportAllWatchListsCommandExecute()
        {
            ProgramController.AttachedView.ShowExportWatchlistsPopup();
        }

        protected bool ImportSelectedWatchListsCanExecute()
        {
            return CanEdit && ProgramController.AttachedView != null && SelectedWatchListEntities.Count == 1;
        }

        /// <summary>
        /// Adds the objects of the CSV file the user picks that the selected watch list lacks to its end.
        /// </summary>
        protected void ImportSelectedWatchListsExecute()
        {
            var file = ProgramController.AttachedView.GetFilePath();
            if (file == null)
            {
                return;
            }
            var watchList = SelectedWatchListEntities[0];
            var added = ProgramWorkspaceController.ReadWatchListItems(file)
                .Where(i => !watchList.Items.Any(w => string.Equals(w.Address, i.Address, System.StringComparison.OrdinalIgnoreCase))).ToList();
            added.ForEach(watchList.Items.Add);
            TransactionManager.Record(new Common.CommonCore.UndoRedo.UndoRedoCommands.UndoRedoCommand("Import watch list items",
                () => added.ForEach(i => watchList.Items.Remove(i)), () => added.ForEach(watchList.Items.Add)));
        }

        protected bool ImportAllWatchListsCanExecute()
        {
            return CanEdit && ProgramController.AttachedView != null;
        }

        /// <summary>
        /// Opens the import popup, where the file to add as a watch list is chosen.
        /// </summary>
        protected void ImportAllWatchListsExecute()
        {
            ProgramController.AttachedView.ShowImportWatchlistsPopup();
        }

        #endregion

        #region Units import/export

        protected bool ExportSelectedPousCanExecute()
        {
            return ProgramController.AttachedView != null && SelectedPous.Count > 0;
        }

        /// <summary>
        /// Writes the selected units to "SelectedPous.xml" in the folder the user picks.
        /// </summary>
        protected void ExportSelectedPousExecute()
        {
            ProgramController.ExportPous(SelectedPous, "SelectedPous");
        }

        protected bool ImportSelectedPousCanExecute()
        {
            return CanEdit && ProgramController.AttachedView != null && SelectedPous.Count == 1;
        }

        /// <summary>
        /// Adds the units of the file the user picks to the task of the selected unit.
        /// </summary>
        protected void ImportSelectedPousExecute()
        {
            var pou = SelectedPous[0];
            if (pou is Entities.Program.Pou.UserFunctionBlock.UserFunctionBlockPou)
            {
                ProgramController.ImportAllUserFunctionBlockPous();
            }
            else if (pou is Entities.Program.Pou.UserFunction.UserFunctionPou)
            {
                ProgramController.ImportAllUserFunctionPous();
            }
            else if (pou is FreePou)
            {
                ProgramController.ImportAllFreePous();
            }
            else
            {
                ProgramController.ImportAllMastPous();
            }
        }

        #endregion

        protected bool AddRungObjectsToWatchListCanExecute()
        {
            return ProgramController.AddRungObjectsToWatchListCanExecute();
        }

        protected void AddRungObjectsToWatchListExecute()
        {
            ProgramController.AddRungObjectsToWatchListExecute();
        }

        /// <summary>
        /// Inserts a new Grafcet unit in the main task before the selected unit.
        /// </summary>
        protected void InsertGrafcetCommandExecute()
        {
            var pou = ProgramController.SelectedPouController == null ? null : ProgramController.SelectedPouController.Pou;
            ProgramController.AddNewMastPou(LanguageType.Grafcet, Software.MastPous.IndexOf(pou));
        }
    }
}
