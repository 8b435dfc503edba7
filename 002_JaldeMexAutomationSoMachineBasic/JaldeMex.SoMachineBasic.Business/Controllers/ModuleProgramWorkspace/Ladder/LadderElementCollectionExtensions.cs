using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder
{
    /// <summary>Cell lookups over a rung's ladder elements.</summary>
    public static class LadderElementCollectionExtensions
    {
        /// <summary>The element that covers the cell (its row, and a column within its width); null when none.</summary>
        public static LadderElementViewModel GetItemFromCell(this IEnumerable<LadderElementViewModel> elements, int row, int column)
        {
            return elements.FirstOrDefault(e => e.Row == row && e.Column <= column && column < e.Column + e.Width);
        }
    }
}
