// Stands in for Xceed.Wpf.DataGrid.DataRow: the row that shows one item of the grid.
namespace Xceed.Wpf.DataGrid
{
    public class DataRow : Row
    {
        protected override Cell CreateCell()
        {
            return new DataCell();
        }
    }
}
