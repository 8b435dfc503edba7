// Stands in for Northwoods.GoXam.Node: a diagram part placed at a location, with the links connected to it.
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Northwoods.GoXam
{
    public class Node : Part
    {
        public static readonly DependencyProperty LocationProperty =
            DependencyProperty.Register("Location", typeof(Point), typeof(Node),
                new FrameworkPropertyMetadata(new Point(), FrameworkPropertyMetadataOptions.AffectsParentArrange, OnLocationChanged));

        public Point Location
        {
            get { return (Point)GetValue(LocationProperty); }
            set { SetValue(LocationProperty, value); }
        }

        /// <summary>
        /// Always equals Location in this stub. In GoXam, Position is the top-left corner of the
        /// node, which differs from Location when a LocationSpot or LocationElement shifts it.
        /// </summary>
        public Point Position
        {
            get { return Location; }
        }

        public override Rect Bounds
        {
            get { return new Rect(Location, RenderSize); }
        }

        public IEnumerable<Link> LinksConnected
        {
            get { return Diagram == null ? Enumerable.Empty<Link>() : Diagram.Links.Where(l => l.FromNode == this || l.ToNode == this); }
        }

        private static void OnLocationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            foreach (Link link in ((Node)d).LinksConnected)
            {
                link.Route.InvalidateRoute();
            }
        }
    }
}
