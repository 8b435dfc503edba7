// Stands in for Northwoods.GoXam.Link: a diagram part drawn along its route between two nodes.
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Northwoods.GoXam
{
    public class Link : Part
    {
        private readonly Polyline _line = new Polyline { Stroke = Brushes.Black, StrokeThickness = 1 };
        private Route _route;

        public Link()
        {
            // Every link is drawn as this black one-pixel polyline, while GoXam takes a link's
            // look from the diagram's link templates.
            Content = _line;
            Route = new Route();
        }

        public Route Route
        {
            get { return _route; }
            set
            {
                _route = value;
                _route.Link = this;
                _route.InvalidateRoute();
            }
        }

        public Node FromNode { get; internal set; }

        public Node ToNode { get; internal set; }

        public string FromPortId { get; internal set; }

        public string ToPortId { get; internal set; }

        public override Rect Bounds
        {
            get
            {
                Rect bounds = Rect.Empty;
                foreach (Point point in Route.Points)
                {
                    bounds.Union(point);
                }
                return bounds;
            }
        }

        internal void ShowRoute()
        {
            _line.Points = new PointCollection(Route.Points);
        }
    }
}
