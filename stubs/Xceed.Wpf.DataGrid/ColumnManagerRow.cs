// Stands in for Xceed.Wpf.DataGrid.ColumnManagerRow: the header row of the grid.
namespace Xceed.Wpf.DataGrid
{
    public class ColumnManagerRow : Row
    {
        protected override Cell CreateCell()
        {
            return new ColumnManagerCell();
        }
    }
}
