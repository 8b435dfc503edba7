using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.DragAndDrop
{
    /// <summary>
    /// Shows an image of the dragged element beside the pointer while it is dragged.
    /// </summary>
    public class DragDropDeviceAdorner : Adorner
    {
        private readonly UIElement _image;
        private Point _position;

        public DragDropDeviceAdorner(UIElement adornedElement, UIElement image)
            : base(adornedElement)
        {
            _image = image;
            IsHitTestVisible = false;
            AddVisualChild(_image);
        }

        /// <summary>
        /// Moves the image to the pointer position (relative to the adorner container).
        /// </summary>
        public void UpdatePosition(Point position)
        {
            _position = position;
            InvalidateArrange();
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _image;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            _image.Measure(constraint);
            return _image.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            _image.Arrange(new Rect(_position, _image.DesiredSize));
            return finalSize;
        }
    }
}
