// Stands in for Northwoods.GoXam.Layout.DiagramLayout: lays out a diagram's parts after a change.
// Plain stand-in, no layout engine: each node keeps the location its data gives, and the links are rerouted.
using System.Collections.Generic;

namespace Northwoods.GoXam.Layout
{
    public class DiagramLayout
    {
        public Diagram Diagram { get; internal set; }

        public virtual void DoLayout(IEnumerable<Node> nodes, IEnumerable<Link> links)
        {
            foreach (Link link in links)
            {
                link.Route.InvalidateRoute();
            }
        }
    }
}
