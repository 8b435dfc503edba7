// Stands in for Xceed.Wpf.DataGrid.CellEditor: the template shown in a cell while it is edited.
using System.Windows;

namespace Xceed.Wpf.DataGrid
{
    public class CellEditor : DependencyObject
    {
        public static readonly DependencyProperty EditTemplateProperty =
            DependencyProperty.Register("EditTemplate", typeof(DataTemplate), typeof(CellEditor));

        public DataTemplate EditTemplate
        {
            get { return (DataTemplate)GetValue(EditTemplateProperty); }
            set { SetValue(EditTemplateProperty, value); }
        }
    }
}
