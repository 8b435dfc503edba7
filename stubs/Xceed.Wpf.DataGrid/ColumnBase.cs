// Stands in for Xceed.Wpf.DataGrid.ColumnBase: a grid column bound to one field of the row items.
using System.Windows;

namespace Xceed.Wpf.DataGrid
{
    public abstract class ColumnBase : DependencyObject
    {
        public static readonly DependencyProperty FieldNameProperty =
            DependencyProperty.Register("FieldName", typeof(string), typeof(ColumnBase));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(object), typeof(ColumnBase));

        public static readonly DependencyProperty CellContentTemplateProperty =
            DependencyProperty.Register("CellContentTemplate", typeof(DataTemplate), typeof(ColumnBase));

        public static readonly DependencyProperty CellEditorProperty =
            DependencyProperty.Register("CellEditor", typeof(CellEditor), typeof(ColumnBase));

        public static readonly DependencyProperty VisibleProperty =
            DependencyProperty.Register("Visible", typeof(bool), typeof(ColumnBase), new PropertyMetadata(true));

        public static readonly DependencyProperty ReadOnlyProperty =
            DependencyProperty.Register("ReadOnly", typeof(bool), typeof(ColumnBase), new PropertyMetadata(false));

        public static readonly DependencyProperty WidthProperty =
            DependencyProperty.Register("Width", typeof(double), typeof(ColumnBase), new PropertyMetadata(100d));

        public string FieldName
        {
            get { return (string)GetValue(FieldNameProperty); }
            set { SetValue(FieldNameProperty, value); }
        }

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public DataTemplate CellContentTemplate
        {
            get { return (DataTemplate)GetValue(CellContentTemplateProperty); }
            set { SetValue(CellContentTemplateProperty, value); }
        }

        public CellEditor CellEditor
        {
            get { return (CellEditor)GetValue(CellEditorProperty); }
            set { SetValue(CellEditorProperty, value); }
        }

        public bool Visible
        {
            get { return (bool)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }

        public bool ReadOnly
        {
            get { return (bool)GetValue(ReadOnlyProperty); }
            set { SetValue(ReadOnlyProperty, value); }
        }

        /// <summary>
        /// This is a plain double with a fixed default of 100 in this stub. Xceed's column width is
        /// a ColumnWidth value that can also take star sizes.
        /// </summary>
        public double Width
        {
            get { return (double)GetValue(WidthProperty); }
            set { SetValue(WidthProperty, value); }
        }

        public int Index { get; internal set; }

        internal virtual bool IsBound
        {
            get { return true; }
        }
    }
}
