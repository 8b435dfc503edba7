using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls
{
    public static class FrameworkElementExtensions
    {
        /// <summary>
        /// The root of the element's visual tree: its window, or the popup whose content it is.
        /// Null for a null element.
        /// </summary>
        public static FrameworkElement GetTopLevelElement(this FrameworkElement element)
        {
            var current = element;
            while (current != null)
            {
                var popup = current.Parent as Popup;
                if (popup != null)
                {
                    return popup;
                }

                var parent = VisualTreeHelper.GetParent(current) as FrameworkElement;
                if (parent == null)
                {
                    return current;
                }

                current = parent;
            }

            return null;
        }
    }
}
