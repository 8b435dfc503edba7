namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Interactivity;

    /// <summary>
    /// This class is used to attach behavior to a specific ListBox.
    /// </summary>
    public class ScrollPropagationBehavior : Behavior<ListBox>
    {
        /// <summary>
        /// MouseWheelEventHandler object
        /// </summary>
        private MouseWheelEventHandler mouseWheelHandler;

        /// <summary>
        /// This method hook eventhandler to the ListBox object.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            this.mouseWheelHandler = new MouseWheelEventHandler(OnMouseWheel);
            // Registering with handledEventsToo set to true is what lets this handler run at all:
            // the ListBox's own ScrollViewer marks the wheel event handled before it reaches here.
            this.AssociatedObject.AddHandler(Mouse.MouseWheelEvent, this.mouseWheelHandler, true);
        }

        /// <summary>
        /// This method remove the eventhandler which are attached to ListBox object.
        /// </summary>
        protected override void OnDetaching()
        {
            base.OnDetaching();
            // The same delegate instance stored at attach time must be passed here, or the handler
            // stays registered.
            this.AssociatedObject.RemoveHandler(Mouse.MouseWheelEvent, this.mouseWheelHandler);
            this.mouseWheelHandler = null;
        }

        /// <summary>
        /// This eventhandler lets the mouse wheel event propagate if VerticalScrollBarVisibility and HorizontalScrollBarVisibility
        /// of ListBox is disabled
        /// </summary>
        /// <param name="sender">ListBox control</param>
        /// <param name="e">Instance of the class derieved from MouseWheelEventArgs</param>
        private static void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ListBox listBox = sender as ListBox;
            // Only ListBox senders are handled; anything else leaves the event untouched.
            if (listBox == null)
            {
                return;
            }

            if ((ScrollBarVisibility.Disabled == ScrollViewer.GetVerticalScrollBarVisibility(listBox))
                && (ScrollBarVisibility.Disabled == ScrollViewer.GetHorizontalScrollBarVisibility(listBox)))
            {
                // Clearing Handled lets the bubbling wheel event continue to ancestors, so the
                // enclosing view can scroll. When either scroll bar is not disabled, the flag is
                // left as the ScrollViewer set it.
                e.Handled = false;
            }
        }
    }
}
