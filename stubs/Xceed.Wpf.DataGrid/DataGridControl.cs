// Stands in for Xceed.Wpf.DataGrid.DataGridControl: an items control of data rows with columns, selection and cell edition.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Xceed.Wpf.DataGrid
{
    public class DataGridControl : ItemsControl
    {
        public static readonly DependencyProperty EditTriggersProperty =
            DependencyProperty.Register("EditTriggers", typeof(EditTriggers), typeof(DataGridControl),
                new PropertyMetadata(EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell));

        public static readonly DependencyProperty ReadOnlyProperty =
            DependencyProperty.Register("ReadOnly", typeof(bool), typeof(DataGridControl), new PropertyMetadata(false));

        public static readonly DependencyProperty AutoCreateColumnsProperty =
            DependencyProperty.Register("AutoCreateColumns", typeof(bool), typeof(DataGridControl), new PropertyMetadata(true));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(DataGridControl),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));

        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int), typeof(DataGridControl),
                new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedIndexChanged));

        private readonly ColumnCollection _columns = new ColumnCollection();
        private readonly ObservableCollection<object> _selectedItems = new ObservableCollection<object>();
        private List<object> _lastSelection = new List<object>();
        private bool _syncingSelection;
        private Cell _currentCell;
        private ColumnManagerRow _headerRow;

        public DataGridControl()
        {
            _columns.CollectionChanged += OnColumnsChanged;
            _selectedItems.CollectionChanged += OnSelectedItemsChanged;
            Template = CreateTemplate();
        }

        public event DataGridSelectionChangedEventHandler SelectionChanged;

        public event EventHandler ItemsSourceChangeCompleted;

        public ColumnCollection Columns
        {
            get { return _columns; }
        }

        public IList SelectedItems
        {
            get { return _selectedItems; }
        }

        public EditTriggers EditTriggers
        {
            get { return (EditTriggers)GetValue(EditTriggersProperty); }
            set { SetValue(EditTriggersProperty, value); }
        }

        public bool ReadOnly
        {
            get { return (bool)GetValue(ReadOnlyProperty); }
            set { SetValue(ReadOnlyProperty, value); }
        }

        public bool AutoCreateColumns
        {
            get { return (bool)GetValue(AutoCreateColumnsProperty); }
            set { SetValue(AutoCreateColumnsProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        internal Cell EditingCell { get; set; }

        public DependencyObject GetContainerFromItem(object item)
        {
            return ItemContainerGenerator.ContainerFromItem(item);
        }

        /// <summary>
        /// This stub returns false for an item whose row has not been generated. Xceed's grid
        /// scrolls a virtualized item into view by its position.
        /// </summary>
        public bool BringItemIntoView(object item)
        {
            FrameworkElement container = GetContainerFromItem(item) as FrameworkElement;
            if (container == null)
            {
                return false;
            }
            container.BringIntoView();
            return true;
        }

        public void BeginEdit()
        {
            if (_currentCell != null)
            {
                _currentCell.BeginEdit();
            }
        }

        public void EndEdit()
        {
            if (EditingCell != null)
            {
                EditingCell.EndEdit();
            }
        }

        public void CancelEdit()
        {
            if (EditingCell != null)
            {
                EditingCell.CancelEdit();
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _headerRow = GetTemplateChild("PART_ColumnManagerRow") as ColumnManagerRow;
            if (_headerRow != null)
            {
                _headerRow.Build(_columns, null);
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new DataRow();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is Row;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            Row row = (Row)element;
            row.ParentGrid = this;
            row.DataContext = item;
            row.Build(_columns, item);
            row.IsSelected = _selectedItems.Contains(item);
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            object first = newValue == null ? null : newValue.Cast<object>().FirstOrDefault();
            // Columns come only from the first item's properties, and only while the grid has
            // none, so an empty source gives no columns here. Xceed's grid reads the item
            // properties from the source's item type.
            if (AutoCreateColumns && _columns.Count == 0 && first != null)
            {
                foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(first))
                {
                    _columns.Add(new Column(property.Name, property.DisplayName));
                }
            }
            EventHandler handler = ItemsSourceChangeCompleted;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            foreach (object gone in _selectedItems.Where(i => !Items.Contains(i)).ToList())
            {
                _selectedItems.Remove(gone);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
            {
                return;
            }
            // Only F2, Enter and Escape are handled. Xceed's grid also moves the current cell and
            // row with the arrow, Tab and page keys.
            if (e.Key == Key.F2 && (EditTriggers & EditTriggers.BeginEditCommand) != 0 && EditingCell == null)
            {
                BeginEdit();
                e.Handled = EditingCell != null;
            }
            else if (e.Key == Key.Enter && EditingCell != null)
            {
                EndEdit();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape && EditingCell != null)
            {
                CancelEdit();
                e.Handled = true;
            }
        }

        internal void OnCellClicked(Cell cell)
        {
            bool wasCurrent = cell == _currentCell;
            if (EditingCell != null && EditingCell != cell)
            {
                try
                {
                    EditingCell.EndEdit();
                }
                catch (InvalidOperationException)
                {
                    EditingCell.CancelEdit();
                }
            }
            _currentCell = cell;
            object item = cell.ParentRow.DataContext;
            // This stub has no SelectionMode: Ctrl toggles one item and a Shift-click acts as a
            // plain click. Xceed's grid is Extended by default and selects a range on Shift-click.
            if ((Keyboard.Modifiers & ModifierKeys.Control) != 0)
            {
                if (!_selectedItems.Remove(item))
                {
                    _selectedItems.Add(item);
                }
            }
            else if (_selectedItems.Count != 1 || _selectedItems[0] != item)
            {
                ReplaceSelection(item);
            }
            if ((EditTriggers & EditTriggers.SingleClick) != 0 || ((EditTriggers & EditTriggers.ClickOnCurrentCell) != 0 && wasCurrent))
            {
                cell.BeginEdit();
            }
            if (!cell.IsBeingEdited)
            {
                cell.Focus();
            }
        }

        private void ReplaceSelection(object item)
        {
            _syncingSelection = true;
            try
            {
                _selectedItems.Clear();
                if (item != null)
                {
                    _selectedItems.Add(item);
                }
            }
            finally
            {
                _syncingSelection = false;
            }
            CommitSelection();
        }

        private void OnSelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!_syncingSelection)
            {
                CommitSelection();
            }
        }

        private void CommitSelection()
        {
            List<object> removed = _lastSelection.Where(i => !_selectedItems.Contains(i)).ToList();
            List<object> added = _selectedItems.Where(i => !_lastSelection.Contains(i)).ToList();
            _lastSelection = _selectedItems.ToList();
            object first = _selectedItems.Count > 0 ? _selectedItems[0] : null;
            _syncingSelection = true;
            try
            {
                SetCurrentValue(SelectedItemProperty, first);
                SetCurrentValue(SelectedIndexProperty, first == null ? -1 : Items.IndexOf(first));
            }
            finally
            {
                _syncingSelection = false;
            }
            foreach (object item in removed.Concat(added))
            {
                Row row = GetContainerFromItem(item) as Row;
                if (row != null)
                {
                    row.IsSelected = _selectedItems.Contains(item);
                }
            }
            DataGridSelectionChangedEventHandler handler = SelectionChanged;
            if (handler != null && removed.Count + added.Count > 0)
            {
                handler(this, new DataGridSelectionChangedEventArgs(new[] { new SelectionInfo(added, removed) }));
            }
        }

        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_headerRow != null)
            {
                _headerRow.Build(_columns, null);
            }
            foreach (object item in Items)
            {
                Row row = GetContainerFromItem(item) as Row;
                if (row != null)
                {
                    row.Build(_columns, item);
                }
            }
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataGridControl grid = (DataGridControl)d;
            if (!grid._syncingSelection)
            {
                grid.ReplaceSelection(e.NewValue);
            }
        }

        private static void OnSelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataGridControl grid = (DataGridControl)d;
            int index = (int)e.NewValue;
            if (!grid._syncingSelection)
            {
                grid.ReplaceSelection(index >= 0 && index < grid.Items.Count ? grid.Items[index] : null);
            }
        }

        private static ControlTemplate CreateTemplate()
        {
            FrameworkElementFactory header = new FrameworkElementFactory(typeof(ColumnManagerRow), "PART_ColumnManagerRow");
            header.SetValue(DockPanel.DockProperty, Dock.Top);
            FrameworkElementFactory scrollViewer = new FrameworkElementFactory(typeof(ScrollViewer), "PART_ScrollViewer");
            scrollViewer.SetValue(ScrollViewer.HorizontalScrollBarVisibilityProperty, ScrollBarVisibility.Auto);
            scrollViewer.AppendChild(new FrameworkElementFactory(typeof(ItemsPresenter)));
            FrameworkElementFactory dock = new FrameworkElementFactory(typeof(DockPanel));
            dock.AppendChild(header);
            dock.AppendChild(scrollViewer);
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(BorderBrushProperty));
            border.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(BorderThicknessProperty));
            border.AppendChild(dock);
            return new ControlTemplate(typeof(DataGridControl)) { VisualTree = border };
        }
    }
}
