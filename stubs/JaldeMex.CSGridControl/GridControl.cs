// Stands in for the Pace CSGridControl's GridControl: the maker's data grid, an Xceed DataGridControl.
using Xceed.Wpf.DataGrid;

namespace JaldeMex.CustomerSoftware.Pace.CSGridControl
{
    public class GridControl : DataGridControl
    {
    }
}
