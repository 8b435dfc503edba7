/*
 * Builds its content in code: a Grid holding a TextBlock and a ComboBox, both bound back to this
 * control's own properties, with only one visible at a time. SetEditing switches between them.
 * Entering edit mode preselects the item whose string equals Text, focuses the ComboBox and opens
 * its drop-down. A selection writes Text only while the ComboBox is visible. Closing the
 * drop-down, Escape, Enter, or focus leaving the ComboBox all return to the TextBlock.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    using System.Collections;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// Shows Text in a TextBlock; a double click swaps it for a ComboBox of EnumerationValues.
    /// Picking a value writes it to Text; Escape or leaving the ComboBox ends the edition.
    /// </summary>
    public class EditableComboBox : UserControl
    {
        /// <summary>
        /// The metadata does not make bindings two-way by default, so a binding must ask for TwoWay
        /// for a choice to reach its source.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text", typeof(string), typeof(EditableComboBox), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty EnumerationValuesProperty = DependencyProperty.Register(
            "EnumerationValues", typeof(IEnumerable), typeof(EditableComboBox), new PropertyMetadata(null));

        /// <summary>
        /// TextColor feeds only the TextBlock's Foreground; the ComboBox keeps its own colours.
        /// </summary>
        public static readonly DependencyProperty TextColorProperty = DependencyProperty.Register(
            "TextColor", typeof(Brush), typeof(EditableComboBox), new PropertyMetadata(Brushes.Black));

        private readonly TextBlock _textBlock = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
        /// <summary>
        /// The ComboBox starts collapsed, so the control shows text until a double click.
        /// </summary>
        private readonly ComboBox _comboBox = new ComboBox { Visibility = Visibility.Collapsed };

        public EditableComboBox()
        {
            // These bindings use Source = this, so they work whatever DataContext the control
            // inherits.
            _textBlock.SetBinding(TextBlock.TextProperty, new Binding("Text") { Source = this });
            _textBlock.SetBinding(TextBlock.ForegroundProperty, new Binding("TextColor") { Source = this });
            _comboBox.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("EnumerationValues") { Source = this });
            _comboBox.SelectionChanged += OnSelectionChanged;
            // Closing the list by any means ends editing, including right after a pick with the
            // mouse.
            _comboBox.DropDownClosed += (sender, e) => SetEditing(false);
            _comboBox.LostKeyboardFocus += (sender, e) =>
            {
                // Focus moving into the ComboBox's own parts or its open drop-down also raises
                // LostKeyboardFocus, so editing ends only when focus has left both.
                if (!_comboBox.IsKeyboardFocusWithin && !_comboBox.IsDropDownOpen)
                {
                    SetEditing(false);
                }
            };
            _comboBox.KeyDown += (sender, e) =>
            {
                // Enter only closes the editor, because OnSelectionChanged has already written the
                // choice. Marking the key handled keeps it from bubbling to the containers.
                if (e.Key == Key.Escape || e.Key == Key.Enter)
                {
                    SetEditing(false);
                    e.Handled = true;
                }
            };

            var grid = new Grid();
            grid.Children.Add(_textBlock);
            grid.Children.Add(_comboBox);
            Content = grid;
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public IEnumerable EnumerationValues
        {
            get { return (IEnumerable)GetValue(EnumerationValuesProperty); }
            set { SetValue(EnumerationValuesProperty, value); }
        }

        public Brush TextColor
        {
            get { return (Brush)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // Only the second click of a double click starts editing. While the ComboBox is
            // visible, clicks are left to it.
            if (e.ClickCount == 2 && _comboBox.Visibility != Visibility.Visible)
            {
                SetEditing(true);
                e.Handled = true;
            }
        }

        private void SetEditing(bool editing)
        {
            _textBlock.Visibility = editing ? Visibility.Collapsed : Visibility.Visible;
            _comboBox.Visibility = editing ? Visibility.Visible : Visibility.Collapsed;
            if (editing)
            {
                // Items are matched by their string form, so items of any type work. Setting
                // SelectedItem here raises SelectionChanged, but the match equals Text, so nothing
                // is written. With no match the selection is null.
                _comboBox.SelectedItem = _comboBox.Items.Cast<object>().FirstOrDefault(item => System.Convert.ToString(item) == Text);
                _comboBox.Focus();
                // Opening the list at once means a double click followed by one pick completes the
                // edit.
                _comboBox.IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// Only a choice made while editing is written, through the Text binding when two-way.
        /// </summary>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selected = _comboBox.SelectedItem == null ? null : System.Convert.ToString(_comboBox.SelectedItem);
            // Selection changes caused by ItemsSource updates while the ComboBox is hidden, as
            // well as null or unchanged values, leave Text untouched.
            if (_comboBox.Visibility == Visibility.Visible && selected != null && selected != Text)
            {
                SetCurrentValue(TextProperty, selected);
            }
        }
    }
}
