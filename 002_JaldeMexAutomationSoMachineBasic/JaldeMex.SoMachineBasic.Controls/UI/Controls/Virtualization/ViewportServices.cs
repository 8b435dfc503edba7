/*
 * Registers an attached orientation that descendants inherit and wraps it in the usual static
 * Get/Set pair, so one setting on a container reaches each element below it.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// Attached viewport data of a virtualizing element: the axis along which its viewport runs.
    /// </summary>
    public static class ViewportServices
    {
        /// <summary>
        /// Elements with no value of their own and no ancestor that sets one report Vertical.
        /// </summary>
        public static readonly DependencyProperty ViewportOrientationProperty =
            DependencyProperty.RegisterAttached("ViewportOrientation", typeof(Orientation), typeof(ViewportServices),
                new FrameworkPropertyMetadata(Orientation.Vertical, FrameworkPropertyMetadataOptions.Inherits));

        public static Orientation GetViewportOrientation(DependencyObject element)
        {
            return (Orientation)element.GetValue(ViewportOrientationProperty);
        }

        public static void SetViewportOrientation(DependencyObject element, Orientation value)
        {
            element.SetValue(ViewportOrientationProperty, value);
        }
    }
}
