// Stands in for Xceed.Wpf.DataGrid.ColumnManagerCell: a column header showing the column's title.
using System.Windows.Data;

namespace Xceed.Wpf.DataGrid
{
    public class ColumnManagerCell : Cell
    {
        internal override void BindContent(ColumnBase column, object item)
        {
            ContentTemplate = null;
            SetBinding(ContentProperty, new Binding("Title") { Source = column, TargetNullValue = column.FieldName });
        }
    }
}
