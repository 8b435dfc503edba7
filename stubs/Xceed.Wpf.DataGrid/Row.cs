// Stands in for Xceed.Wpf.DataGrid.Row: a horizontal strip of cells, one per column of the grid.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Xceed.Wpf.DataGrid
{
    public abstract class Row : ContentControl
    {
        public static readonly DependencyProperty ReadOnlyProperty =
            DependencyProperty.Register("ReadOnly", typeof(bool), typeof(Row), new PropertyMetadata(false));

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(Row), new PropertyMetadata(false, OnIsSelectedChanged));

        private readonly CellCollection _cells = new CellCollection();

        public bool ReadOnly
        {
            get { return (bool)GetValue(ReadOnlyProperty); }
            set { SetValue(ReadOnlyProperty, value); }
        }

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        public CellCollection Cells
        {
            get { return _cells; }
        }

        internal DataGridControl ParentGrid { get; set; }

        protected abstract Cell CreateCell();

        internal void Build(IEnumerable<ColumnBase> columns, object item)
        {
            StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
            _cells.Clear();
            foreach (ColumnBase column in columns)
            {
                Cell cell = CreateCell();
                cell.Attach(this, column, item);
                _cells.Add(cell);
                panel.Children.Add(cell);
            }
            Border border = new Border { Child = panel };
            border.SetBinding(Border.BackgroundProperty, new Binding("Background") { Source = this });
            Content = border;
        }

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Row row = (Row)d;
            // Selection only swaps the row's own Background to the system highlight brush, or null
            // when cleared, which overwrites any local background; Xceed shows selection through
            // its theme templates.
            row.Background = (bool)e.NewValue ? SystemColors.HighlightBrush : null;
        }
    }
}
