// Stands in for Xceed.Wpf.DataGrid.ColumnCollection: the grid's columns, also found by field name.
using System.Collections.ObjectModel;
using System.Linq;

namespace Xceed.Wpf.DataGrid
{
    public class ColumnCollection : ObservableCollection<ColumnBase>
    {
        public ColumnBase this[string fieldName]
        {
            get { return this.FirstOrDefault(c => c.FieldName == fieldName); }
        }

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            for (int i = 0; i < Count; i++)
            {
                this[i].Index = i;
            }
            base.OnCollectionChanged(e);
        }
    }
}
