// Stands in for Xceed.Wpf.DataGrid.CellCollection: the cells of a row, also found by field name.
using System.Collections.ObjectModel;
using System.Linq;

namespace Xceed.Wpf.DataGrid
{
    public class CellCollection : Collection<Cell>
    {
        public Cell this[string fieldName]
        {
            get { return this.FirstOrDefault(c => c.FieldName == fieldName); }
        }
    }
}
