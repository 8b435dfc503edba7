// Stands in for Syncfusion.Windows.Tools.Controls.DockingManager: hosts docked views, one of which can fill the manager.
using System.Windows;
using System.Windows.Controls;

namespace Syncfusion.Windows.Tools.Controls
{
    public enum MaximizeMode
    {
        Default,
        FullScreen
    }

    public class DockingManager : Grid
    {
        public static readonly DependencyProperty CanMaximizeProperty =
            DependencyProperty.RegisterAttached("CanMaximize", typeof(bool), typeof(DockingManager), new PropertyMetadata(false));

        public static readonly DependencyProperty CanFloatProperty =
            DependencyProperty.RegisterAttached("CanFloat", typeof(bool), typeof(DockingManager), new PropertyMetadata(true));

        public static readonly DependencyProperty CanResizeInFloatStateProperty =
            DependencyProperty.RegisterAttached("CanResizeInFloatState", typeof(bool), typeof(DockingManager), new PropertyMetadata(true));

        private UIElement _maximized;

        /// <summary>
        /// Nothing in this stub reads this value, so Default and FullScreen lay out the same. In
        /// Syncfusion's manager, the mode decides how a maximized window fills the manager.
        /// </summary>
        public MaximizeMode MaximizeMode { get; set; }

        public static void SetCanMaximize(DependencyObject element, bool value)
        {
            element.SetValue(CanMaximizeProperty, value);
        }

        public static bool GetCanMaximize(DependencyObject element)
        {
            return (bool)element.GetValue(CanMaximizeProperty);
        }

        public static void SetCanFloat(DependencyObject element, bool value)
        {
            element.SetValue(CanFloatProperty, value);
        }

        public static bool GetCanFloat(DependencyObject element)
        {
            return (bool)element.GetValue(CanFloatProperty);
        }

        public static void SetCanResizeInFloatState(DependencyObject element, bool value)
        {
            element.SetValue(CanResizeInFloatStateProperty, value);
        }

        public static bool GetCanResizeInFloatState(DependencyObject element)
        {
            return (bool)element.GetValue(CanResizeInFloatStateProperty);
        }

        public void ExecuteMaximize(UIElement element)
        {
            if (!GetCanMaximize(element))
            {
                return;
            }
            _maximized = element;
            foreach (UIElement child in Children)
            {
                child.Visibility = child == element ? Visibility.Visible : Visibility.Collapsed;
            }
            SetRowSpan(element, int.MaxValue);
            SetColumnSpan(element, int.MaxValue);
        }

        public void ExecuteRestore(UIElement element)
        {
            if (_maximized != element)
            {
                return;
            }
            _maximized = null;
            element.ClearValue(RowSpanProperty);
            element.ClearValue(ColumnSpanProperty);
            foreach (UIElement child in Children)
            {
                child.Visibility = Visibility.Visible;
            }
        }
    }
}
