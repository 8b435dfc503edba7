using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{

    /// <summary>
    /// The window of the dialogs and assistants: a title bar that drags the window and closes it,
    /// above the view given as <see cref="PopupContent"/>.
    /// </summary>
    public class PopupWindows : Window
    {
        private readonly ContentPresenter _contentPresenter = new ContentPresenter();
        private readonly ScrollViewer _scrollViewer = new ScrollViewer { HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled, VerticalScrollBarVisibility = ScrollBarVisibility.Disabled };
        private readonly Button _closeButton;

        public PopupWindows()
        {
            var title = new TextBlock { Margin = new Thickness(6, 3, 6, 3), FontWeight = FontWeights.Bold };
            title.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding("Title") { Source = this });
            var closeButton = _closeButton = new Button { Content = "X", Width = 22, Margin = new Thickness(2) };
            closeButton.Click += (sender, e) => Close();
            var titleBar = new DockPanel { Background = Brushes.LightGray };
            DockPanel.SetDock(closeButton, Dock.Right);
            titleBar.Children.Add(closeButton);
            titleBar.Children.Add(title);
            titleBar.MouseLeftButtonDown += (sender, e) =>
            {
                if (e.ButtonState == MouseButtonState.Pressed)
                {
                    DragMove();
                }
            };
            var root = new DockPanel();
            DockPanel.SetDock(titleBar, Dock.Top);
            root.Children.Add(titleBar);
            _scrollViewer.Content = _contentPresenter;
            root.Children.Add(_scrollViewer);
            Content = new Border { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Child = root };
        }

        /// <summary>
        /// Whether the close button of the title bar closes the window (true by default).
        /// </summary>
        public bool AllowHeaderClosing
        {
            get { return _closeButton.IsEnabled; }
            set { _closeButton.IsEnabled = value; }
        }

        /// <summary>
        /// The view shown under the title bar.
        /// </summary>
        public FrameworkElement PopupContent
        {
            get { return _contentPresenter.Content as FrameworkElement; }
            set { _contentPresenter.Content = value; }
        }

        /// <summary>
        /// Whether the view scrolls across when larger than the window (Disabled: it is fitted).
        /// </summary>
        public ScrollBarVisibility horizontalScrollBarVisibility
        {
            get { return _scrollViewer.HorizontalScrollBarVisibility; }
            set { _scrollViewer.HorizontalScrollBarVisibility = value; }
        }

        public ScrollBarVisibility verticalScrollBarVisibility
        {
            get { return _scrollViewer.VerticalScrollBarVisibility; }
            set { _scrollViewer.VerticalScrollBarVisibility = value; }
        }
    }
}
