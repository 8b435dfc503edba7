using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// Commands of the workspace on the rung selected in the IL/Ladder editor.
    /// </summary>
    public partial class ProgramWorkspaceController
    {
        private static readonly Regex RungOperand = new Regex(@"%[A-Z_]+\d+(\[\d+\])?(\.\w+)?(:X\d+)?", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>The project is not locked by its protection.</summary>
        public bool IsNotProtected
        {
            get { return !ApplicationContext.IsLocked; }
        }

        /// <summary>A ladder toolbar has the keyboard focus: the editor's keys then stay with it.</summary>
        public bool IsToolbarFocused { get; set; }

        public void SetToolbarFocus(bool isFocused)
        {
            IsToolbarFocused = isFocused;
        }

        /// <summary>
        /// The operands of a rung in the order they appear: those of its contacts, coils and
        /// blocks in ladder, else those of its instruction lines; each once.
        /// </summary>
        public static IList<string> GetRungOperands(RungEntity rung)
        {
            IEnumerable<string> texts = rung.IsLadderSelected && rung.LadderElements.Count > 0
                ? rung.LadderElements.OrderBy(e => e.Row).ThenBy(e => e.Column).Select(e => e.Descriptor)
                : rung.InstructionLines.Select(l => l.InstructionLine);
            return texts.Where(t => !string.IsNullOrEmpty(t))
                .SelectMany(t => RungOperand.Matches(t).Cast<Match>().Select(m => m.Value.ToUpperInvariant()))
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// The watch list the rung objects go to: the one shown, else the first of the project.
        /// </summary>
        private Monitoring.WatchListViewModel TargetWatchList
        {
            get { return WatchListController.SelectedWatchList ?? WatchListController.WatchLists.FirstOrDefault(); }
        }

        public bool AddRungObjectsToWatchListCanExecute()
        {
            var rung = GetSelectedRungController();
            var target = TargetWatchList;
            return rung != null && target != null
                && GetRungOperands(rung.Entity).Any(a => !target.Entity.Items.Any(i => string.Equals(i.Address, a, System.StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Adds the objects of the selected rung that the watch list lacks to its end, and shows it.
        /// </summary>
        public void AddRungObjectsToWatchListExecute()
        {
            if (!AddRungObjectsToWatchListCanExecute())
            {
                return;
            }
            var rung = GetSelectedRungController();
            var target = TargetWatchList;
            if (WatchListController.SelectedWatchList != target)
            {
                WatchListController.SelectWatchList(target, false);
            }
            foreach (var address in GetRungOperands(rung.Entity))
            {
                WatchListController.AddNewObjectToWatchListCommandExecute(address, null);
            }
        }

        /// <summary>
        /// Converts every rung of every IL/Ladder POU of the project to the language given (one
        /// of <see cref="RungController.Languages"/>), as one undo step; a rung that cannot be
        /// converted stays as it is.
        /// </summary>
        public void ConvertAll(string language)
        {
            var conversions = CurrentProject.SoftwareConfiguration.Pous.ToList()
                .Select(GetPouController).OfType<IlLadderController>()
                .SelectMany(c => c.Rungs.ToList())
                .Select(r => r.CreateConversion(language)).Where(c => c != null).ToList();
            if (conversions.Count == 0)
            {
                return;
            }
            foreach (var conversion in conversions)
            {
                conversion.Redo();
            }
            TransactionManager.Record(new UndoRedoCommand("Convert all",
                () => { for (int i = conversions.Count - 1; i >= 0; i--) conversions[i].Undo(); },
                () => { foreach (var conversion in conversions) conversion.Redo(); }));
        }
    }
}
