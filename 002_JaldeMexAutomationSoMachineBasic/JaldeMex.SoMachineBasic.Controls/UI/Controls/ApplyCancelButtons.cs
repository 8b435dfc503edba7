namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// Apply and Cancel buttons, right-aligned. They run the ApplyCommand and CancelCommand of the
    /// DataContext, so each is enabled while its command can run. The click events are raised
    /// before the command runs, so a view can first end a pending grid edit.
    /// </summary>
    public class ApplyCancelButtons : UserControl
    {
        public static readonly RoutedEvent ApplyButtonClickEvent = EventManager.RegisterRoutedEvent(
            "ApplyButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ApplyCancelButtons));

        public static readonly RoutedEvent CancelButtonClickEvent = EventManager.RegisterRoutedEvent(
            "CancelButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ApplyCancelButtons));

        /// <summary>
        /// When set, the command of the Apply button instead of the data context's ApplyCommand.
        /// </summary>
        public static readonly DependencyProperty ApplyCommandProperty = DependencyProperty.Register(
            "ApplyCommand", typeof(ICommand), typeof(ApplyCancelButtons), new PropertyMetadata(null, (d, e) => ((ApplyCancelButtons)d).ApplyButton.Command = (ICommand)e.NewValue));

        /// <summary>
        /// When set, the command of the Cancel button instead of the data context's CancelCommand.
        /// </summary>
        public static readonly DependencyProperty CancelCommandProperty = DependencyProperty.Register(
            "CancelCommand", typeof(ICommand), typeof(ApplyCancelButtons), new PropertyMetadata(null, (d, e) => ((ApplyCancelButtons)d).CancelButton.Command = (ICommand)e.NewValue));

        public ICommand ApplyCommand
        {
            get { return (ICommand)GetValue(ApplyCommandProperty); }
            set { SetValue(ApplyCommandProperty, value); }
        }

        public ICommand CancelCommand
        {
            get { return (ICommand)GetValue(CancelCommandProperty); }
            set { SetValue(CancelCommandProperty, value); }
        }

        public ApplyCancelButtons()
        {
            ApplyButton = CreateButton("Apply", "ApplyCommand", ApplyButtonClickEvent);
            CancelButton = CreateButton("Cancel", "CancelCommand", CancelButtonClickEvent);

            var panel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            panel.Children.Add(ApplyButton);
            panel.Children.Add(CancelButton);
            Content = panel;
        }

        public event RoutedEventHandler ApplyButtonClick
        {
            add { AddHandler(ApplyButtonClickEvent, value); }
            remove { RemoveHandler(ApplyButtonClickEvent, value); }
        }

        public event RoutedEventHandler CancelButtonClick
        {
            add { AddHandler(CancelButtonClickEvent, value); }
            remove { RemoveHandler(CancelButtonClickEvent, value); }
        }

        public Button ApplyButton { get; private set; }

        public Button CancelButton { get; private set; }

        private Button CreateButton(string text, string commandPath, RoutedEvent clickEvent)
        {
            var button = new Button { Content = text, MinWidth = 75, Margin = new Thickness(4) };
            button.SetBinding(Button.CommandProperty, new Binding(commandPath));
            button.Click += (sender, e) => RaiseEvent(new RoutedEventArgs(clickEvent, this));
            return button;
        }
    }
}
