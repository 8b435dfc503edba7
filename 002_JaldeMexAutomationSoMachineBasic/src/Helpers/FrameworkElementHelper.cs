using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers
{
    /// <summary>
    /// Provides a set of methods that help handling <see cref="FrameworkElement"/>
    /// </summary>
    public static class FrameworkElementHelper
    {
        /// <summary>
        /// Walks visual parents until the next one is null or not a FrameworkElement. A null value
        /// returns null; an element with no parent returns itself.
        /// </summary>
        public static FrameworkElement TopLevelParent(this FrameworkElement value)
        {
            FrameworkElement parent = value;
            FrameworkElement parentTmp = parent;
            while (parentTmp != null)
            {
                parent = parentTmp;
                parentTmp = VisualTreeHelper.GetParent(parent) as FrameworkElement;
            }

            return parent;
        }

        /// <summary>
        /// Depth-first search that returns the first match in child order, or null when nothing
        /// matches. Recursion depth follows the tree depth.
        /// </summary>
        public static T FindChild<T>(DependencyObject depObj, string childName) where T : DependencyObject
        {
            if (depObj == null)
            {
                return null;
            }

            //Compare the DependencyObject type.
            if (depObj is T && ((FrameworkElement)depObj).Name == childName)
            {
                return depObj as T;
            }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(depObj, i);

                T childElt = FindChild<T>(child, childName);
                if (childElt != null)
                {
                    return childElt;
                }
            }

            return null;
        }

        /// <summary>
        /// Resturns a list of child UI elements of the passed object.
        /// The child element will have same static parent as the passed data object.
        /// </summary>
        /// <typeparam name="T">The type of UI element.</typeparam>
        /// <param name="depObj">The DependencyObject.</param>
        /// <returns>A collection of UI elements.</returns>
        public static IEnumerable<T> FindChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            // A null depObj returns null rather than an empty list, and callers must handle that.
            List<T> foundChildren = new List<T>();

            // Return if the data object is null
            if (depObj == null)
            {
                return null;
            }

            //Compare the DependencyObject type.
            if (depObj is T)
            {
                foundChildren.Add(depObj as T);
            }
            else
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);

                    // A visual child is never null, so the recursive call never adds null here.
                    foundChildren.AddRange(FindChildren<T>(child));

                }
            }


            return foundChildren;
        }
    }
}
