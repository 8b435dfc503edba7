// Stands in for Xceed.Wpf.DataGrid.Column: a column whose cells show and edit the field named by FieldName.
namespace Xceed.Wpf.DataGrid
{
    public class Column : ColumnBase
    {
        public Column()
        {
        }

        public Column(string fieldName, object title)
        {
            FieldName = fieldName;
            Title = title;
        }
    }
}
