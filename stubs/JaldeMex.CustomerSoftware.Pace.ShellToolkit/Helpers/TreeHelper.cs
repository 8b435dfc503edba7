// Stands in for the Pace ShellToolkit's TreeHelper: visual tree searches, also usable as extension methods.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers
{
    public static class TreeHelper
    {
        public static T FindVisualAncestor<T>(this DependencyObject element) where T : class
        {
            return FindAncestor(typeof(T), element) as T;
        }

        public static DependencyObject FindAncestor(Type ancestorType, DependencyObject element)
        {
            for (DependencyObject current = Parent(element); current != null; current = Parent(current))
            {
                if (ancestorType.IsInstanceOfType(current))
                {
                    return current;
                }
            }
            return null;
        }

        public static T FindVisualChild<T>(this DependencyObject element) where T : class
        {
            return FindVisualChild(element, typeof(T)) as T;
        }

        public static DependencyObject FindVisualChild(this DependencyObject element, Type childType)
        {
            foreach (DependencyObject child in Descendants(element))
            {
                if (childType.IsInstanceOfType(child))
                {
                    return child;
                }
            }
            return null;
        }

        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject element) where T : DependencyObject
        {
            foreach (DependencyObject child in Descendants(element))
            {
                T match = child as T;
                if (match != null)
                {
                    yield return match;
                }
            }
        }

        private static IEnumerable<DependencyObject> Descendants(DependencyObject element)
        {
            if (element == null || !(element is Visual || element is Visual3D))
            {
                yield break;
            }
            int count = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(element, i);
                yield return child;
                foreach (DependencyObject descendant in Descendants(child))
                {
                    yield return descendant;
                }
            }
        }

        private static DependencyObject Parent(DependencyObject element)
        {
            if (element == null)
            {
                return null;
            }
            if (element is Visual || element is Visual3D)
            {
                DependencyObject parent = VisualTreeHelper.GetParent(element);
                if (parent != null)
                {
                    return parent;
                }
            }
            return LogicalTreeHelper.GetParent(element);
        }
    }
}
