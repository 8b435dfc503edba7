using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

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

        /// <summary>The other non-empty elements that share a cell with the element.</summary>
        public static IList<LadderElementViewModel> GetIntersectingItems(this IEnumerable<LadderElementViewModel> elements, LadderElementViewModel element)
        {
            int height = System.Math.Max(1, element.Height);
            int width = System.Math.Max(1, element.Width);
            return elements.Where(e => e != element && !e.IsEmpty
                && e.Row < element.Row + height && element.Row < e.Row + System.Math.Max(1, e.Height)
                && e.Column < element.Column + width && element.Column < e.Column + System.Math.Max(1, e.Width)).ToList();
        }

        /// <summary>
        /// Takes off the element the connections that lead nowhere: Top and Bottom with nothing
        /// at the point above or below its left point, Left with no element ending at its left
        /// point (but on the left rail or where a vertical line comes in), Right with nothing at
        /// its right point (outputs keep theirs, to the right rail).
        /// </summary>
        public static void ValidateConnections(this IEnumerable<LadderElementViewModel> elements, LadderElementViewModel element)
        {
            var others = elements.Where(e => e != element && !e.IsEmpty).ToList();
            System.Func<int, int, bool> touches = (row, point) => others.Any(e => e.Row <= row && row < e.Row + System.Math.Max(1, e.Height)
                                                                              && (e.Column == point || e.Column + System.Math.Max(1, e.Width) == point));
            Connections connections = element.Connections;
            if ((connections & Connections.Top) != 0 && (element.Row == 0 || !touches(element.Row - 1, element.Column)))
                connections &= ~Connections.Top;
            if ((connections & Connections.Bottom) != 0 && !touches(element.Row + System.Math.Max(1, element.Height), element.Column))
                connections &= ~Connections.Bottom;
            if ((connections & Connections.Left) != 0 && element.Column > 0 && (connections & Connections.UpDown) == 0
                && !others.Any(e => e.Row == element.Row && e.Column + System.Math.Max(1, e.Width) == element.Column))
                connections &= ~Connections.Left;
            int right = element.Column + System.Math.Max(1, element.Width);
            if ((connections & Connections.Right) != 0 && !element.IsFinal && !touches(element.Row, right)
                && !touches(element.Row - 1, right) && !touches(element.Row + 1, right))
                connections &= ~Connections.Right;
            if (connections != element.Connections)
                element.Connections = connections;
        }
    }
}
