// Stands in for the BrandIdentity helpers' GetVisualAncestor: the nearest visual ancestor of a given type.
using System.Windows;
using System.Windows.Media;

namespace JaldeMex.BrandIdentity.Common.Helpers
{
    public static class VisualTreeExtensions
    {
        public static T GetVisualAncestor<T>(this DependencyObject element) where T : DependencyObject
        {
            DependencyObject current = element == null ? null : VisualTreeHelper.GetParent(element);
            while (current != null && !(current is T))
            {
                current = VisualTreeHelper.GetParent(current);
            }
            return (T)current;
        }
    }
}
