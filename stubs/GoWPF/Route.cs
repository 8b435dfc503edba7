// Stands in for Northwoods.GoXam.Route: the points of a link, recomputed as an orthogonal path between its nodes.
using System.Collections.Generic;
using System.Windows;

namespace Northwoods.GoXam
{
    public class Route
    {
        public Route()
        {
            Points = new List<Point>();
        }

        public Link Link { get; internal set; }

        public IList<Point> Points { get; set; }

        public LinkRouting Routing { get; set; }

        public LinkCurve Curve { get; set; }

        public void InvalidateRoute()
        {
            if (Link != null && ComputePoints())
            {
                Link.ShowRoute();
            }
        }

        /// <summary>
        /// Routing and Curve are ignored here: every link gets the same four-point path from the
        /// bottom centre of one node to the top centre of the other. In GoXam they change the path.
        /// </summary>
        protected virtual bool ComputePoints()
        {
            if (Link.FromNode == null || Link.ToNode == null)
            {
                Points = new List<Point>();
                return false;
            }
            Rect from = Link.FromNode.Bounds;
            Rect to = Link.ToNode.Bounds;
            Point start = new Point(from.X + from.Width / 2, from.Bottom);
            Point end = new Point(to.X + to.Width / 2, to.Top);
            double middle = (start.Y + end.Y) / 2;
            Points = new List<Point> { start, new Point(start.X, middle), new Point(end.X, middle), end };
            return true;
        }
    }
}
