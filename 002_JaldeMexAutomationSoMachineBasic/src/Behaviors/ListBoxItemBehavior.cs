using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors
{
    /// <summary>
    /// Manages the behavior of UI Element
    /// </summary>
    public static class ListBoxItemBehavior
    {
        /// <summary>
        /// Attached to a ListBoxItem and false by default. Setting it true makes the item scroll
        /// itself into view whenever it is selected.
        /// </summary>
        public static readonly DependencyProperty IsBroughtIntoViewWhenSelectedProperty = DependencyProperty.RegisterAttached("IsBroughtIntoViewWhenSelected", typeof(bool), typeof(ListBoxItemBehavior), new UIPropertyMetadata(false, OnIsBroughtIntoViewWhenSelectedChanged));

        /// <summary>
        /// Gets the is brought into view when selected.
        /// </summary>
        /// <param name="listBoxItem">The list box item.</param>
        /// <returns><c>true</c> if the item is brought into view when selected.</returns>
        public static bool GetIsBroughtIntoViewWhenSelected(ListBoxItem listBoxItem)
        {
            return (bool)(listBoxItem.GetValue(IsBroughtIntoViewWhenSelectedProperty));
        }

        /// <summary>
        /// Sets the is brought into view when selected.
        /// </summary>
        /// <param name="listBoxItem">The list box item.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public static void SetIsBroughtIntoViewWhenSelected(ListBoxItem listBoxItem, bool value)
        {
            listBoxItem.SetValue(IsBroughtIntoViewWhenSelectedProperty, value);
        }

        /// <summary>
        /// Called when IsBroughtIntoViewWhenSelectedChanged.
        /// </summary>
        /// <param name="depObj">The dep obj.</param>
        /// <param name="e">The e.</param>
        private static void OnIsBroughtIntoViewWhenSelectedChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            ListBoxItem item = depObj as ListBoxItem;
            if (item == null)
                return;

            // Non-bool values are ignored, so the handler is never attached for them.
            if (e.NewValue is bool == false)
                return;

            // Each false-to-true change subscribes once; going back to false unsubscribes, so
            // there are no duplicate handlers.
            if ((bool)e.NewValue)
                item.Selected += OnListBoxItemSelected;
            else
                item.Selected -= OnListBoxItemSelected;
        }

        /// <summary>
        /// Called when ListBoxItemSelected.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private static void OnListBoxItemSelected(object sender, RoutedEventArgs e)
        {
            // Selected is a routed event, so this skips selections that bubble up from nested
            // items and scrolls only the item that raised it.
            if (object.ReferenceEquals(sender, e.OriginalSource) == false)
                return;

            ListBoxItem listBoxItem = e.OriginalSource as ListBoxItem;
            if (listBoxItem != null)
                listBoxItem.BringIntoView();
        }
    }
}
