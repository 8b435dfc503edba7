/*
 * Decides whether a step from one ladder cell to another is a legal single-cell move for drawing
 * connections, names the direction of that step, and recognises the drawing tool types.
 * IsDrawingMoveValid uses the column-and-row overload of FindDrawingDirection to reject vertical
 * moves that start on the last column, then checks the distance of the step. The view-model
 * overload passes the element's column and row to that same code.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program;

    /// <summary>Help to draw connections</summary>
    public class DrawingHelper
    {
        /// <summary>Check if move is valid for connections drawing</summary>
        public static bool IsDrawingMoveValid( int row, int column, LadderCell newCell, int columnCount)
        {
            // A missing target cell is never a valid move, and returning early keeps the direction
            // lookup from dereferencing null.
            if (newCell == null)
            {
                return false;
            }

            int xMove = newCell.Column - column;
            int yMove = newCell.Row - row;

            // Vertical moves that start on the last column (columnCount - 1) are rejected. With
            // columnCount 10, moving up or down from column 9 fails, while the same move from
            // column 8 goes on to the distance check.
            switch (FindDrawingDirection(column, row, newCell))
            {
                case DrawingDirection.Up:
                case DrawingDirection.Down:
                    //cant connect right of row
                    if (column == (columnCount - 1))
                    {
                        return false;
                    }

                    break;
                default:
                    break;
            }

            // The steps in x and y must add up to exactly 1, so only direct neighbours qualify: a
            // step of (1,0) gives 1 and passes, a diagonal (1,1) gives 2 and fails, and staying on
            // the same cell gives 0 and fails.
            return System.Math.Abs(xMove) + System.Math.Abs(yMove) == 1;
        }

        /// <summary>Find drawing direction</summary>
        public static DrawingDirection FindDrawingDirection(LadderElementViewModel previousCell, LadderCell newCell)
        {
            return FindDrawingDirection(previousCell.Column, previousCell.Row, newCell);
        }

        /// <summary>Find drawing direction</summary>
        public static DrawingDirection FindDrawingDirection(int column, int row, LadderCell newCell)
        {
            // A change of column wins over a change of row. A diagonal step from column 2, row 3
            // to column 3, row 4 reports Right, not Down; the row is examined only when the column
            // is unchanged.
            int xMove = newCell.Column - column;
            int yMove = newCell.Row - row;

            if (xMove > 0)
            {
                return DrawingDirection.Right;
            }
            else if (xMove < 0)
            {
                return DrawingDirection.Left;
            }
            else if (yMove > 0)
            {
                return DrawingDirection.Down;
            }
            else if (yMove < 0)
            {
                return DrawingDirection.Up;
            }

            // Reached only when both column and row are unchanged.
            return DrawingDirection.No;
        }

        /// <summary>Check if given element type is drawing tool</summary>
        public static bool IsDrawingTool(ProgramElementTypes tool)
        {
            // Both the ordinary and the artificial-cell drawing types count as drawing tools.
            return tool == ProgramElementTypes.Drawing || 
                   tool == ProgramElementTypes.ArtificialCellDrawing;
        }
    }
}
