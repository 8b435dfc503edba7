using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.UI.Tools
{
    /// <summary>
    /// Adorner that shows any element over the adorned one: the child is its only visual child
    /// and is laid out over the adorned element's area.
    /// </summary>
    public class AdornerContainer : Adorner
    {
        private readonly UIElement _child;

        public AdornerContainer(UIElement adornedElement, UIElement child)
            : base(adornedElement)
        {
            _child = child;
            AddLogicalChild(child);
            AddVisualChild(child);
        }

        public UIElement Child
        {
            get { return _child; }
        }

        protected override int VisualChildrenCount
        {
            get { return _child == null ? 0 : 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _child;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            _child.Measure(constraint);
            return _child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            _child.Arrange(new Rect(finalSize));
            return finalSize;
        }
    }
}
