// Stands in for Northwoods.GoXam.GridPattern: the background grid of a diagram and its cell size.
using System.Windows;

namespace Northwoods.GoXam
{
    public class GridPattern : FrameworkElement
    {
        public static readonly DependencyProperty CellSizeProperty =
            DependencyProperty.Register("CellSize", typeof(Size), typeof(GridPattern), new PropertyMetadata(new Size(10, 10)));

        public Size CellSize
        {
            get { return (Size)GetValue(CellSizeProperty); }
            set { SetValue(CellSizeProperty, value); }
        }
    }
}
