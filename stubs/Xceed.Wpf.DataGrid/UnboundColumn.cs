// Stands in for Xceed.Wpf.DataGrid.UnboundColumn: a column whose cells show the whole row item through their template.
namespace Xceed.Wpf.DataGrid
{
    public class UnboundColumn : ColumnBase
    {
        internal override bool IsBound
        {
            get { return false; }
        }
    }
}
