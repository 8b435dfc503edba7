// Stands in for Xceed.Wpf.DataGrid.Cell: shows one field of a row item and edits it between BeginEdit and EndEdit/CancelEdit.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace Xceed.Wpf.DataGrid
{
    public class Cell : ContentControl
    {
        public static readonly RoutedEvent EditBegunEvent =
            EventManager.RegisterRoutedEvent("EditBegun", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Cell));

        public static readonly RoutedEvent EditEndedEvent =
            EventManager.RegisterRoutedEvent("EditEnded", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Cell));

        public static readonly DependencyProperty ReadOnlyProperty =
            DependencyProperty.Register("ReadOnly", typeof(bool), typeof(Cell), new PropertyMetadata(false));

        private static readonly DependencyPropertyKey IsBeingEditedPropertyKey =
            DependencyProperty.RegisterReadOnly("IsBeingEdited", typeof(bool), typeof(Cell), new PropertyMetadata(false));

        public static readonly DependencyProperty IsBeingEditedProperty = IsBeingEditedPropertyKey.DependencyProperty;

        private static readonly DataTemplate TextEditor = CreateEditor(typeof(TextBox), TextBox.TextProperty);
        private static readonly DataTemplate CheckEditor = CreateEditor(typeof(CheckBox), ToggleButton.IsCheckedProperty);

        private bool _writable;

        static Cell()
        {
            FocusableProperty.OverrideMetadata(typeof(Cell), new FrameworkPropertyMetadata(true));
        }

        public event RoutedEventHandler EditBegun
        {
            add { AddHandler(EditBegunEvent, value); }
            remove { RemoveHandler(EditBegunEvent, value); }
        }

        public event RoutedEventHandler EditEnded
        {
            add { AddHandler(EditEndedEvent, value); }
            remove { RemoveHandler(EditEndedEvent, value); }
        }

        public bool ReadOnly
        {
            get { return (bool)GetValue(ReadOnlyProperty); }
            set { SetValue(ReadOnlyProperty, value); }
        }

        public bool IsBeingEdited
        {
            get { return (bool)GetValue(IsBeingEditedProperty); }
        }

        public ColumnBase ParentColumn { get; private set; }

        public Row ParentRow { get; private set; }

        public string FieldName
        {
            get { return ParentColumn == null ? null : ParentColumn.FieldName; }
        }

        private bool CanEdit
        {
            get
            {
                DataGridControl grid = ParentRow == null ? null : ParentRow.ParentGrid;
                return grid != null && _writable && !ReadOnly && !ParentColumn.ReadOnly && !ParentRow.ReadOnly && !grid.ReadOnly;
            }
        }

        internal void Attach(Row row, ColumnBase column, object item)
        {
            ParentRow = row;
            ParentColumn = column;
            SetBinding(WidthProperty, new Binding("Width") { Source = column });
            SetBinding(VisibilityProperty, new Binding("Visible") { Source = column, Converter = new BooleanToVisibilityConverter() });
            ContentTemplate = column.CellContentTemplate;
            BindContent(column, item);
        }

        internal virtual void BindContent(ColumnBase column, object item)
        {
            if (!column.IsBound)
            {
                Content = item;
                return;
            }
            _writable = IsWritable(item, column.FieldName);
            SetBinding(ContentProperty, new Binding(column.FieldName)
            {
                Source = item,
                Mode = _writable ? BindingMode.TwoWay : BindingMode.OneWay,
                UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                ValidatesOnExceptions = true
            });
        }

        public void BeginEdit()
        {
            if (IsBeingEdited || !CanEdit)
            {
                return;
            }
            DataGridControl grid = ParentRow.ParentGrid;
            if (grid.EditingCell != null && grid.EditingCell != this)
            {
                grid.EditingCell.EndEdit();
            }
            SetValue(IsBeingEditedPropertyKey, true);
            grid.EditingCell = this;
            // Xceed's grid picks a default editor by the column's data type, with editors for
            // types such as dates and numbers. This stub picks a check box only when the current
            // content is a bool and a text box for anything else, so a null nullable bool gets a
            // text box.
            ContentTemplate = ParentColumn.CellEditor != null && ParentColumn.CellEditor.EditTemplate != null
                ? ParentColumn.CellEditor.EditTemplate
                : (Content is bool ? CheckEditor : TextEditor);
            RaiseEvent(new RoutedEventArgs(EditBegunEvent, this));
        }

        public void EndEdit()
        {
            if (!IsBeingEdited)
            {
                return;
            }
            BindingExpression expression = GetBindingExpression(ContentProperty);
            if (expression != null)
            {
                expression.UpdateSource();
                if (expression.HasError)
                {
                    throw new InvalidOperationException(Convert.ToString(Validation.GetErrors(this)[0].ErrorContent));
                }
            }
            LeaveEdit();
        }

        public void CancelEdit()
        {
            if (!IsBeingEdited)
            {
                return;
            }
            BindingExpression expression = GetBindingExpression(ContentProperty);
            if (expression != null)
            {
                Validation.ClearInvalid(expression);
                expression.UpdateTarget();
            }
            LeaveEdit();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (ParentRow != null && ParentRow.ParentGrid != null)
            {
                ParentRow.ParentGrid.OnCellClicked(this);
            }
        }

        /// <summary>
        /// A press in the cell, also on a button of its template (which handles the press itself),
        /// selects the row first, as the grid does: the views read the selection when such a
        /// button opens the row's assistant.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            if (ParentRow != null && ParentRow.ParentGrid != null && !ParentRow.IsSelected && (Keyboard.Modifiers & ModifierKeys.Control) == 0)
            {
                ParentRow.ParentGrid.SetCurrentValue(DataGridControl.SelectedItemProperty, ParentRow.DataContext);
            }
        }

        private void LeaveEdit()
        {
            SetValue(IsBeingEditedPropertyKey, false);
            ParentRow.ParentGrid.EditingCell = null;
            ContentTemplate = ParentColumn.CellContentTemplate;
            RaiseEvent(new RoutedEventArgs(EditEndedEvent, this));
        }

        private static bool IsWritable(object item, string path)
        {
            if (item == null || string.IsNullOrEmpty(path))
            {
                return false;
            }
            string[] parts = path.Split('.');
            object current = item;
            for (int i = 0; i < parts.Length; i++)
            {
                PropertyDescriptor property = current == null ? null : TypeDescriptor.GetProperties(current)[parts[i]];
                if (property == null)
                {
                    return false;
                }
                if (i == parts.Length - 1)
                {
                    return !property.IsReadOnly;
                }
                current = property.GetValue(current);
            }
            return false;
        }

        private static DataTemplate CreateEditor(Type editorType, DependencyProperty property)
        {
            FrameworkElementFactory factory = new FrameworkElementFactory(editorType);
            factory.SetBinding(property, new CellEditorBinding());
            DataTemplate template = new DataTemplate { VisualTree = factory };
            template.Seal();
            return template;
        }
    }
}
