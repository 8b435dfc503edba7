/*
 * Builds a GridSplitter whose template is made in code: a Border holding a panel of three buttons
 * bound to commands. Collapse saves the length of the row or column after the splitter and sets it
 * to zero, and Expand writes the saved length back. The fields _collapsedDefinition and
 * _savedLength track the one pane that can be collapsed at a time, and both command checks read
 * them. Changing Orientation first expands, then resizes the splitter and its button strip, then
 * raises HasChanged.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Grid splitter with three buttons: Down collapses the pane after the splitter, Up restores
    /// it, and the third switches Orientation. Vertical stacks the panes in rows, Horizontal puts
    /// them side by side in columns; the owner moves the panes when HasChanged is raised.
    /// </summary>
    public class CollapsableGridSplitter : GridSplitter
    {
        /// <summary>
        /// The default is Vertical. The callback runs only when the effective value actually
        /// changes, whether the change comes from code, a binding or a style.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
            "Orientation", typeof(Orientation), typeof(CollapsableGridSplitter),
            new PropertyMetadata(Orientation.Vertical, OnOrientationChanged));

        /// <summary>
        /// The splitter's thickness across its bar and the side of each square button, in
        /// device-independent units.
        /// </summary>
        private const double ButtonSize = 12;

        /// <summary>
        /// Holds the row or column currently set to zero, or null when nothing is collapsed. Both
        /// CanExecute checks depend on this state.
        /// </summary>
        private DefinitionBase _collapsedDefinition;
        /// <summary>
        /// Holds the length exactly as it was, whether star, Auto or pixels, so Expand restores the
        /// same kind of size.
        /// </summary>
        private GridLength _savedLength;

        public CollapsableGridSplitter()
        {
            // Up is enabled only while a pane is collapsed. Down is enabled only when none is and
            // a definition follows the splitter, so a second Collapse cannot overwrite
            // _savedLength with zero.
            UpCommand = new SplitterCommand(Expand, () => _collapsedDefinition != null);
            DownCommand = new SplitterCommand(Collapse, () => _collapsedDefinition == null && NextDefinition() != null);
            // Switch is always enabled; it only toggles the property, and OnOrientationChanged
            // does the rest.
            var switchCommand = new SplitterCommand(
                () => Orientation = Orientation == Orientation.Vertical ? Orientation.Horizontal : Orientation.Vertical,
                () => true);

            // Named PART_Buttons so ApplyOrientation can find the panel with GetTemplateChild once
            // the template is applied.
            var panel = new FrameworkElementFactory(typeof(StackPanel), "PART_Buttons");
            panel.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Center);
            panel.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
            panel.AppendChild(CreateButton("\u25B2", UpCommand));
            panel.AppendChild(CreateButton("\u25BC", DownCommand));
            panel.AppendChild(CreateButton("\u21C4", switchCommand));
            var border = new FrameworkElementFactory(typeof(Border));
            // A TemplateBinding carries the splitter's Background to the Border, because this
            // template replaces the GridSplitter's own look.
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.AppendChild(panel);
            // Set as a local value, so it takes precedence over any Template a style supplies.
            Template = new ControlTemplate(typeof(CollapsableGridSplitter)) { VisualTree = border };

            HorizontalAlignment = HorizontalAlignment.Stretch;
            VerticalAlignment = VerticalAlignment.Stretch;
            // Sets the size and resize direction now. The button panel does not exist yet, so
            // OnApplyTemplate repeats the call.
            ApplyOrientation();
        }

        /// <summary>
        /// Raised after Orientation has changed.
        /// </summary>
        public event EventHandler HasChanged;

        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public ICommand UpCommand { get; private set; }

        public ICommand DownCommand { get; private set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // GetTemplateChild can find the panel only from this point on, so its stacking
            // direction is set here.
            ApplyOrientation();
        }

        private static FrameworkElementFactory CreateButton(string text, ICommand command)
        {
            var button = new FrameworkElementFactory(typeof(Button));
            button.SetValue(ContentControl.ContentProperty, text);
            button.SetValue(Button.CommandProperty, command);
            button.SetValue(FontSizeProperty, 7.0);
            button.SetValue(WidthProperty, ButtonSize);
            button.SetValue(HeightProperty, ButtonSize);
            button.SetValue(PaddingProperty, new Thickness(0));
            return button;
        }

        private static void OnOrientationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var splitter = (CollapsableGridSplitter)d;
            // The collapsed pane is restored in the old layout, before the owner moves the panes.
            splitter.Expand();
            // Resize direction and size change after the restore, and HasChanged is raised last,
            // so handlers see the new orientation with no pane collapsed.
            splitter.ApplyOrientation();
            // Copied to a local so a handler removed between the check and the call cannot cause a
            // call through null.
            var handler = splitter.HasChanged;
            if (handler != null)
            {
                handler(splitter, EventArgs.Empty);
            }
        }

        private void ApplyOrientation()
        {
            var vertical = Orientation == Orientation.Vertical;
            // Vertical means the panes are rows. The splitter then drags rows and is a thin
            // horizontal bar: a fixed Height, with a NaN Width so it stretches across.
            ResizeDirection = vertical ? GridResizeDirection.Rows : GridResizeDirection.Columns;
            Height = vertical ? ButtonSize : double.NaN;
            Width = vertical ? double.NaN : ButtonSize;
            var panel = GetTemplateChild("PART_Buttons") as StackPanel;
            if (panel != null)
            {
                // The buttons run along the bar: side by side in a horizontal bar, stacked in a
                // vertical one.
                panel.Orientation = vertical ? Orientation.Horizontal : Orientation.Vertical;
            }
        }

        /// <summary>
        /// The row (Vertical) or column (Horizontal) just after the splitter in its Grid.
        /// </summary>
        private DefinitionBase NextDefinition()
        {
            // Only a direct Grid parent counts. Inside any other panel this returns null, so Down
            // stays disabled.
            var grid = Parent as Grid;
            if (grid == null)
            {
                return null;
            }

            if (Orientation == Orientation.Vertical)
            {
                // A splitter in row 1 of a three-row grid gives row 2. In the last row the index
                // equals Count, so null is returned.
                var row = Grid.GetRow(this) + 1;
                return row < grid.RowDefinitions.Count ? grid.RowDefinitions[row] : null;
            }

            var column = Grid.GetColumn(this) + 1;
            return column < grid.ColumnDefinitions.Count ? grid.ColumnDefinitions[column] : null;
        }

        private void Collapse()
        {
            var definition = NextDefinition();
            var row = definition as RowDefinition;
            var column = definition as ColumnDefinition;
            if (row != null)
            {
                // GridLength is a struct, so the saved value is a copy that later changes to the
                // row do not alter.
                _savedLength = row.Height;
                row.Height = new GridLength(0);
            }
            else if (column != null)
            {
                _savedLength = column.Width;
                column.Width = new GridLength(0);
            }

            // Remembered so Expand restores this exact definition, not whatever follows the
            // splitter by then.
            _collapsedDefinition = definition;
        }

        /// <summary>
        /// With nothing collapsed, both casts give null and only the field is reset. Calling it
        /// unconditionally, as OnOrientationChanged does, therefore changes no length.
        /// </summary>
        private void Expand()
        {
            var row = _collapsedDefinition as RowDefinition;
            var column = _collapsedDefinition as ColumnDefinition;
            if (row != null)
            {
                row.Height = _savedLength;
            }
            else if (column != null)
            {
                column.Width = _savedLength;
            }

            _collapsedDefinition = null;
        }

        private sealed class SplitterCommand : ICommand
        {
            private readonly Action _execute;
            private readonly Func<bool> _canExecute;

            public SplitterCommand(Action execute, Func<bool> canExecute)
            {
                _execute = execute;
                _canExecute = canExecute;
            }

            public event EventHandler CanExecuteChanged
            {
                // Forwarding to CommandManager.RequerySuggested lets WPF re-run CanExecute after
                // input and focus changes, so the buttons enable and disable without explicit
                // notification.
                add { CommandManager.RequerySuggested += value; }
                remove { CommandManager.RequerySuggested -= value; }
            }

            public bool CanExecute(object parameter)
            {
                return _canExecute();
            }

            public void Execute(object parameter)
            {
                // Execute checks again, so a button that is still enabled but out of date cannot
                // collapse twice or expand nothing.
                if (_canExecute())
                {
                    _execute();
                }
            }
        }
    }
}
