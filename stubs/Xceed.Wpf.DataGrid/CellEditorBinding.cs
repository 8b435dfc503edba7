// Stands in for Xceed.Wpf.DataGrid.CellEditorBinding: binds an editor to the content of the cell being edited.
using System.Windows.Data;

namespace Xceed.Wpf.DataGrid
{
    public class CellEditorBinding : Binding
    {
        public CellEditorBinding()
            : base("Content")
        {
            RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(Cell), 1);
            Mode = BindingMode.TwoWay;
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        }
    }
}
