// Stands in for Northwoods.GoXam.DiagramPanel: places the parts at their model locations, scaled and scrolled.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Northwoods.GoXam
{
    public class DiagramPanel : Panel
    {
        public static readonly DependencyProperty ScaleProperty =
            DependencyProperty.Register("Scale", typeof(double), typeof(DiagramPanel),
                new FrameworkPropertyMetadata(1d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsArrange, null, CoerceScale));

        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.Register("Position", typeof(Point), typeof(DiagramPanel),
                new FrameworkPropertyMetadata(new Point(), FrameworkPropertyMetadataOptions.AffectsArrange));

        private readonly Diagram _diagram;
        private bool _initialLayoutDone;

        internal DiagramPanel(Diagram diagram)
        {
            _diagram = diagram;
            MinimumScale = 0.01;
            MaximumScale = 100;
            ZoomPoint = new Point(double.NaN, double.NaN);
            FixedBounds = Rect.Empty;
            ClipToBounds = true;
            // An empty cell takes the mouse too, so a click or right click there reaches the diagram and its tools.
            Background = Brushes.Transparent;
        }

        public double Scale
        {
            get { return (double)GetValue(ScaleProperty); }
            set { SetValue(ScaleProperty, value); }
        }

        public Point Position
        {
            get { return (Point)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        public Rect FixedBounds { get; set; }

        public double MinimumScale { get; set; }

        public double MaximumScale { get; set; }

        public Thickness AutoScrollRegion { get; set; }

        public int AutoScrollDelay { get; set; }

        public Point ZoomPoint { get; set; }

        public Rect DiagramBounds
        {
            get
            {
                if (!FixedBounds.IsEmpty)
                {
                    return FixedBounds;
                }
                Rect bounds = Rect.Empty;
                foreach (Part part in Children.OfType<Part>())
                {
                    bounds.Union(part.Bounds);
                }
                return bounds.IsEmpty ? new Rect() : bounds;
            }
        }

        public void CenterPart(Part part)
        {
            Rect bounds = part.Bounds;
            Position = new Point(bounds.X + bounds.Width / 2 - ActualWidth / Scale / 2, bounds.Y + bounds.Height / 2 - ActualHeight / Scale / 2);
        }

        public void DoAutoScroll(Point modelPoint)
        {
            Rect view = new Rect(Position, new Size(ActualWidth / Scale, ActualHeight / Scale));
            double dx = modelPoint.X < view.Left + AutoScrollRegion.Left ? -10 : modelPoint.X > view.Right - AutoScrollRegion.Right ? 10 : 0;
            double dy = modelPoint.Y < view.Top + AutoScrollRegion.Top ? -10 : modelPoint.Y > view.Bottom - AutoScrollRegion.Bottom ? 10 : 0;
            if (dx != 0 || dy != 0)
            {
                Position = new Point(Position.X + dx, Position.Y + dy);
            }
        }

        /// <summary>
        /// Does nothing in this stub, because DoAutoScroll here moves the view by 10 model units
        /// once per call and starts no timer, so AutoScrollDelay is never read. GoXam's
        /// DiagramPanel keeps scrolling on a timer until this is called.
        /// </summary>
        public void StopAutoScroll()
        {
        }

        public BitmapSource MakeBitmap()
        {
            RenderTargetBitmap bitmap = new RenderTargetBitmap(Math.Max(1, (int)ActualWidth), Math.Max(1, (int)ActualHeight), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(this);
            return bitmap;
        }

        public Point TransformViewToModel(Point viewPoint)
        {
            return new Point(viewPoint.X / Scale + Position.X, viewPoint.Y / Scale + Position.Y);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            foreach (UIElement child in InternalChildren)
            {
                child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            }
            Rect bounds = DiagramBounds;
            return new Size(Math.Min(availableSize.Width, bounds.Width), Math.Min(availableSize.Height, bounds.Height));
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            foreach (UIElement child in InternalChildren)
            {
                Node node = child as Node;
                Point at = node != null ? node.Location : new Point();
                child.Arrange(new Rect(new Point(at.X - Position.X, at.Y - Position.Y), child.DesiredSize));
            }
            RenderTransform = new ScaleTransform(Scale, Scale);
            // This stub runs the diagram's layout and raises LayoutCompleted on every arrange
            // pass. GoXam lays out only when a layout has been invalidated.
            if (_diagram.Layout != null)
            {
                _diagram.Layout.DoLayout(_diagram.Nodes, _diagram.Links);
            }
            _diagram.RaiseLayoutCompleted(!_initialLayoutDone);
            _initialLayoutDone = true;
            return finalSize;
        }

        internal void ResetInitialLayout()
        {
            _initialLayoutDone = false;
        }

        private static object CoerceScale(DependencyObject d, object value)
        {
            DiagramPanel panel = (DiagramPanel)d;
            return Math.Max(panel.MinimumScale, Math.Min(panel.MaximumScale, (double)value));
        }
    }
}
