/*
 * Uses the tunnelling PreviewKeyDown, which reaches this control before the element inside it that
 * has focus, to turn unmodified navigation keys into scroll commands. The commands go to the
 * nearest ScrollViewer above the control in the visual tree. That ScrollViewer is found anew on
 * each key press.
 */
namespace JaldeMex.Automation.SoMachineBasic.Controls.KeyboardListScrollingControl
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// Holds a list inside a ScrollViewer and scrolls that ScrollViewer with the arrow, page, Home
    /// and End keys pressed on the control or on a list in it; text boxes keep their keys.
    /// </summary>
    public class KeyboardListScrollingControl : ContentControl
    {
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // A Handled flag already set earlier in the tunnel, for example by an ancestor, makes
            // the check below leave the key alone.
            base.OnPreviewKeyDown(e);
            // Looked up on every press rather than cached, so a control moved under another
            // ScrollViewer uses the new one.
            var scrollViewer = FindScrollViewer();
            // Any modifier passes the key through. Keys aimed at a TextBox or RichTextBox, both
            // TextBoxBase, stay with it, so caret movement and Home or End still edit.
            if (e.Handled || scrollViewer == null || Keyboard.Modifiers != ModifierKeys.None || e.OriginalSource is TextBoxBase)
            {
                return;
            }

            switch (e.Key)
            {
                case Key.Up:
                    scrollViewer.LineUp();
                    break;
                case Key.Down:
                    scrollViewer.LineDown();
                    break;
                case Key.PageUp:
                    scrollViewer.PageUp();
                    break;
                case Key.PageDown:
                    scrollViewer.PageDown();
                    break;
                case Key.Home:
                    scrollViewer.ScrollToTop();
                    break;
                case Key.End:
                    scrollViewer.ScrollToBottom();
                    break;
                // Other keys return before Handled is set and reach the focused element unchanged.
                default:
                    return;
            }

            // Handling the preview also marks the following KeyDown handled, so the focused list
            // does not move its selection on the same press.
            e.Handled = true;
        }

        /// <summary>
        /// Climbs visual parents until it finds a ScrollViewer or reaches the root. It returns null
        /// before the control is in a tree or when no ScrollViewer is above it, and keys are then
        /// ignored.
        /// </summary>
        private ScrollViewer FindScrollViewer()
        {
            DependencyObject parent = VisualTreeHelper.GetParent(this);
            while (parent != null && !(parent is ScrollViewer))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }

            return parent as ScrollViewer;
        }
    }
}
