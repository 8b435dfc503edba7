// Stands in for Northwoods.GoXam.Part: the visual part of a diagram that shows one model data object.
using System.Windows;
using System.Windows.Controls;

namespace Northwoods.GoXam
{
    public abstract class Part : ContentControl
    {
        public static readonly DependencyProperty SelectionAdornedProperty =
            DependencyProperty.RegisterAttached("SelectionAdorned", typeof(bool), typeof(Part), new PropertyMetadata(false));

        public static bool GetSelectionAdorned(DependencyObject element)
        {
            return (bool)element.GetValue(SelectionAdornedProperty);
        }

        public static void SetSelectionAdorned(DependencyObject element, bool value)
        {
            element.SetValue(SelectionAdornedProperty, value);
        }

        public object Data { get; internal set; }

        public Diagram Diagram { get; internal set; }

        /// <summary>
        /// Read-only in this stub. GoXam's Part.IsSelected can also be set to select or deselect
        /// the part.
        /// </summary>
        public bool IsSelected
        {
            get { return Diagram != null && Diagram.SelectedParts.Contains(this); }
        }

        public abstract Rect Bounds { get; }
    }
}
