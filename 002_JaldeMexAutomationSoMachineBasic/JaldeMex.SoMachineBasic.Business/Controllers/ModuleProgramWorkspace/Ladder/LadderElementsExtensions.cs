using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder
{
    /// <summary>
    /// Placement rules over the elements of a rung.
    /// </summary>
    public static class LadderElementsExtensions
    {
        /// <summary>
        /// Tells whether the element, moved by the given columns and rows, stays inside the grid
        /// (rowCount rows, columnCount columns) and lands on no settled element.
        /// </summary>
        public static bool IsMoveValid(this IEnumerable<LadderElementViewModel> elements, LadderElementViewModel element, int deltaColumn, int deltaRow, int rowCount, int columnCount)
        {
            int row = element.Row + deltaRow;
            int column = element.Column + deltaColumn;
            int height = System.Math.Max(1, element.Height);
            int width = System.Math.Max(1, element.Width);
            if (row < 0 || column < 0 || row + height > rowCount || column + width > columnCount)
                return false;

            return !elements.Any(e => e != element && !e.IsFloating && !e.IsEmpty
                && e.Row < row + height && row < e.Row + System.Math.Max(1, e.Height)
                && e.Column < column + width && column < e.Column + System.Math.Max(1, e.Width));
        }
    }
}
