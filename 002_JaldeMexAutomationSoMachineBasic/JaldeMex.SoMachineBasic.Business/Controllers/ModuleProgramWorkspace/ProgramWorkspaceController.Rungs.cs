using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// Commands of the workspace on the rung selected in the IL/Ladder editor.
    /// </summary>
    public partial class ProgramWorkspaceController
    {
        private static readonly Regex RungOperand = new Regex(@"%[A-Z]+\d+(\[\d+\])?(\.\w+)?(:X\d+)?", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// The operands of a rung in the order they appear: those of its contacts, coils and
        /// blocks in ladder, else those of its instruction lines; each once.
        /// </summary>
        public static IList<string> GetRungOperands(RungEntity rung)
        {
            IEnumerable<string> texts = rung.IsLadder && rung.LadderElements.Count > 0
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
    }
}
