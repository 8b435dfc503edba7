// Stands in for Xceed.Wpf.DataGrid.DataCell: a cell of a data row.
namespace Xceed.Wpf.DataGrid
{
    public class DataCell : Cell
    {
    }
}
