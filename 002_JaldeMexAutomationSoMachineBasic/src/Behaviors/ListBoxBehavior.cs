using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors
{
    /// <summary>
    /// Custom behavior for ListBox
    /// </summary>
    public class ListBoxBehavior
    {
        /// <summary>
        /// Scrolls to SelectedItem if it's changed with same number of items, required to scroll after undo/redo operation.
        /// </summary>
        public static readonly DependencyProperty ScrollSelectedItemIntoViewProperty =
                    DependencyProperty.RegisterAttached("ScrollSelectedItemIntoView", typeof(bool),
                    typeof(ListBoxBehavior), new UIPropertyMetadata(false, OnScrollSelectedItemIntoViewPropertyChanged));

        /// <summary>
        /// Represents the getter for the ScrollSelectedItemIntoView AttachedProperty. 
        /// When set to True, scrolls to SelectedItem if it's changed with same number of items, required to scroll after undo/redo operation.
        /// </summary>
        public static bool GetScrollSelectedItemIntoView(DependencyObject obj)
        {
            return (bool)obj.GetValue(ScrollSelectedItemIntoViewProperty);
        }

        /// <summary>
        /// Represents the setter for the ScrollSelectedItemIntoView AttachedProperty. 
        /// When set to True, scrolls to SelectedItem if it's changed with same number of items, required to scroll after undo/redo operation.
        /// </summary>
        public static void SetScrollSelectedItemIntoView(DependencyObject obj, bool value)
        {
            obj.SetValue(ScrollSelectedItemIntoViewProperty, value);
        }

        /// <summary>
        /// Represents the callback that is invoked when the effect target's ScrollSelectedItemIntoView property changes.
        /// </summary>
        static void OnScrollSelectedItemIntoViewPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var listBox = d as ListBox;

            if (listBox == null || !(e.NewValue is bool)) return;

            // A single SelectionChanged subscription per true assignment; repeated true values add
            // duplicate handlers.
            if ((bool)e.NewValue)
            {
                listBox.SelectionChanged += OnListBoxSelectionChanged;
            }
            else
            {
                listBox.SelectionChanged -= OnListBoxSelectionChanged;
            }
        }

        /// <summary>
        /// Called when the SelectionChanged event is raised from the ListBox
        /// </summary>
        static void OnListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Uses OriginalSource, so a selection change bubbling up from a nested selector is
            // ignored unless that source is itself a ListBox.
            var listBox = e.OriginalSource as ListBox;

            // Acts only when as many items were added as removed, which is a replacement such as
            // undo or redo; a pure add or a pure clear does not scroll.
            if (listBox != null && e.AddedItems != null && e.RemovedItems != null && e.AddedItems.Count == e.RemovedItems.Count)
            {
                // Ensure the selected item is in view
                listBox.Dispatcher.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        // Deferred and preceded by a layout pass so the item's container exists
                        // before scrolling.
                        listBox.UpdateLayout();
                        if (listBox.SelectedItem != null)
                        {
                            listBox.ScrollIntoView(listBox.SelectedItem);
                        }
                    }
                    catch (System.InvalidOperationException) { }
                }));
            }
        }
    }
}
