/*
 * Builds a Grid holding a TextBlock and a TextBox, with EditionMode deciding which one is visible.
 * Turning EditionMode on copies Text into the TextBox and defers focus and select-all to the
 * dispatcher. EndEdition turns it off and writes back only when committing and the text has
 * changed. EditionMode is public, so the owner can start editing too, and a binding on it sees the
 * value return to false.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// Shows Text in a TextBlock; a double click or EditionMode = true swaps it for a TextBox.
    /// Enter or leaving the TextBox writes the edited text to Text, Escape drops it.
    /// </summary>
    public class EditableTextBlock : UserControl
    {
        /// <summary>
        /// The same property as TextBlock.Text, so a binding can be cleared with either name.
        /// </summary>
        public static readonly DependencyProperty TextProperty = TextBlock.TextProperty.AddOwner(
            typeof(EditableTextBlock), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Black unless set; it colours both the TextBlock and the TextBox.
        /// </summary>
        public static readonly DependencyProperty TextColorProperty = DependencyProperty.Register(
            "TextColor", typeof(Brush), typeof(EditableTextBlock), new PropertyMetadata(Brushes.Black));

        /// <summary>
        /// The callback runs only on a real change, so setting true while already editing does not
        /// reset the typed text.
        /// </summary>
        public static readonly DependencyProperty EditionModeProperty = DependencyProperty.Register(
            "EditionMode", typeof(bool), typeof(EditableTextBlock), new PropertyMetadata(false, OnEditionModeChanged));

        private readonly TextBlock _textBlock = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
        private readonly TextBox _textBox = new TextBox { Visibility = Visibility.Collapsed };

        public EditableTextBlock()
        {
            // These bindings use Source = this, so they are independent of the inherited
            // DataContext.
            _textBlock.SetBinding(TextBlock.TextProperty, new Binding("Text") { Source = this });
            _textBlock.SetBinding(TextBlock.ForegroundProperty, new Binding("TextColor") { Source = this });
            _textBox.SetBinding(Control.ForegroundProperty, new Binding("TextColor") { Source = this });
            _textBox.KeyDown += OnTextBoxKeyDown;
            // Losing focus commits, so clicking elsewhere keeps the typed text.
            _textBox.LostKeyboardFocus += (sender, e) => EndEdition(true);

            var grid = new Grid();
            grid.Children.Add(_textBlock);
            grid.Children.Add(_textBox);
            Content = grid;
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public Brush TextColor
        {
            get { return (Brush)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        public bool EditionMode
        {
            get { return (bool)GetValue(EditionModeProperty); }
            set { SetValue(EditionModeProperty, value); }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (e.ClickCount == 2 && !EditionMode)
            {
                // Editing starts by setting the property, so a double click goes through
                // OnEditionModeChanged just as a setter from outside does.
                EditionMode = true;
                e.Handled = true;
            }
        }

        private static void OnEditionModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editableTextBlock = (EditableTextBlock)d;
            var editing = (bool)e.NewValue;
            editableTextBlock._textBlock.Visibility = editing ? Visibility.Collapsed : Visibility.Visible;
            editableTextBlock._textBox.Visibility = editing ? Visibility.Visible : Visibility.Collapsed;
            if (editing)
            {
                // The text is copied rather than bound, so typing does not touch Text until
                // EndEdition.
                editableTextBlock._textBox.Text = editableTextBlock.Text;
                // The TextBox was collapsed until the line above, so focus and selection are
                // queued to run after that change is processed.
                editableTextBlock.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    Keyboard.Focus(editableTextBlock._textBox);
                    editableTextBlock._textBox.SelectAll();
                }));
            }
        }

        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Escape)
            {
                // Escape passes false, so the typed text is dropped and the TextBlock keeps
                // showing Text.
                EndEdition(e.Key == Key.Enter);
                e.Handled = true;
            }
        }

        /// <summary>
        /// SetCurrentValue keeps the Text binding and writes through it when it is two-way.
        /// </summary>
        private void EndEdition(bool commit)
        {
            // The guard turns later calls into no-ops. Collapsing the focused TextBox makes it
            // lose focus, which calls EndEdition(true) again; without the guard, Escape would end
            // up committing.
            if (EditionMode)
            {
                // EditionMode is cleared before Text is written, so the re-entrant call from focus
                // loss finds it already false and returns.
                EditionMode = false;
                if (commit && _textBox.Text != Text)
                {
                    SetCurrentValue(TextProperty, _textBox.Text);
                }
            }
        }
    }
}
