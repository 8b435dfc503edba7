// Stands in for Northwoods.GoXam.PartManager: makes and keeps one node or link part per model data object.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Northwoods.GoXam.Model;

namespace Northwoods.GoXam
{
    public class PartManager
    {
        private readonly Diagram _diagram;
        private readonly List<Node> _nodes = new List<Node>();
        private readonly List<Link> _links = new List<Link>();

        internal PartManager(Diagram diagram)
        {
            _diagram = diagram;
        }

        public IEnumerable<Node> Nodes
        {
            get { return _nodes; }
        }

        public IEnumerable<Link> Links
        {
            get { return _links; }
        }

        public Node FindNodeForData(object nodedata, IDiagramModel model)
        {
            return _nodes.FirstOrDefault(n => Equals(n.Data, nodedata));
        }

        /// <summary>
        /// Matches the parts to the model's node and link sources in one pass, while GoXam's
        /// PartManager adds and removes parts as each model change is reported.
        /// </summary>
        internal void Rebuild(IDiagramModel model)
        {
            List<object> nodeData = model == null || model.NodesSource == null ? new List<object>() : model.NodesSource.Cast<object>().ToList();
            List<object> linkData = model == null || model.LinksSource == null ? new List<object>() : model.LinksSource.Cast<object>().ToList();
            foreach (Node gone in _nodes.Where(n => !nodeData.Contains(n.Data)).ToList())
            {
                Remove(gone, _nodes);
            }
            foreach (Link gone in _links.Where(l => !linkData.Contains(l.Data)).ToList())
            {
                Remove(gone, _links);
            }
            foreach (object data in nodeData.Where(d => _nodes.All(n => n.Data != d)))
            {
                Node node = new Node { Data = data, Diagram = _diagram };
                node.Content = node.DataContext = new PartBinding(data, node);
                // The node stands where its data says, as a GoXam template binds go:Node.Location to Data.Location.
                node.SetBinding(Node.LocationProperty, new System.Windows.Data.Binding("Data.Location") { Mode = System.Windows.Data.BindingMode.TwoWay });
                DataTemplateDictionary templates = _diagram.NodeTemplateDictionary;
                string category = model.GetCategoryForNodeData(data) ?? string.Empty;
                if (templates != null)
                {
                    // A node with no template for its category and none under the empty key gets
                    // no template here, while GoXam falls back to the diagram's NodeTemplate.
                    node.ContentTemplate = (templates.Contains(category) ? templates[category] : templates.Contains(string.Empty) ? templates[string.Empty] : null) as DataTemplate;
                }
                _nodes.Add(node);
                _diagram.Panel.Children.Add(node);
            }
            foreach (object data in linkData.Where(d => _links.All(l => l.Data != d)))
            {
                Link link = new Link { Data = data, Diagram = _diagram };
                link.DataContext = new PartBinding(data, link);
                _links.Add(link);
                _diagram.Panel.Children.Add(link);
            }
            foreach (Link link in _links)
            {
                link.FromNode = FindNodeForData(model.GetFromNodeForLinkData(link.Data), model);
                link.ToNode = FindNodeForData(model.GetToNodeForLinkData(link.Data), model);
                link.Route.InvalidateRoute();
            }
        }

        private void Remove<T>(T part, List<T> parts) where T : Part
        {
            parts.Remove(part);
            _diagram.Panel.Children.Remove(part);
            _diagram.SelectedParts.Remove(part);
        }

        public class PartBinding
        {
            public PartBinding(object data, Part part)
            {
                Data = data;
                Part = part;
            }

            public object Data { get; private set; }

            public Part Part { get; private set; }

            public Node Node
            {
                get { return Part as Node; }
            }
        }
    }
}
