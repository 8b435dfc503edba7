// Stands in for Xceed.Wpf.DataGrid.EditTriggers: what starts the edition of a cell.
using System;

namespace Xceed.Wpf.DataGrid
{
    [Flags]
    public enum EditTriggers
    {
        None = 0,
        BeginEditCommand = 1,
        ClickOnCurrentCell = 2,
        SingleClick = 4,
        CellIsCurrent = 8,
        ActivationGesture = 16,
        RowIsCurrent = 32
    }
}
