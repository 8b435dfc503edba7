// Stands in for Northwoods.GoXam.Model.GraphLinksModel: nodes and links held as data collections, found by key paths.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Northwoods.GoXam.Model
{
    public class GraphLinksModel<NodeType, NodeKey, PortKey, LinkType> : IDiagramModel
    {
        private IEnumerable _nodesSource;
        private IEnumerable _linksSource;

        public GraphLinksModel()
        {
            NodeKeyPath = "Key";
            NodeCategoryPath = "Category";
            LinkFromPath = "From";
            LinkToPath = "To";
        }

        public event EventHandler Changed;

        public IEnumerable NodesSource
        {
            get { return _nodesSource; }
            set { Replace(ref _nodesSource, value); }
        }

        public IEnumerable LinksSource
        {
            get { return _linksSource; }
            set { Replace(ref _linksSource, value); }
        }

        public string NodeKeyPath { get; set; }

        public string NodeCategoryPath { get; set; }

        public string LinkFromPath { get; set; }

        public string LinkToPath { get; set; }

        public bool Modifiable { get; set; }

        public bool HasUndoManager { get; set; }

        public UndoManager UndoManager { get; set; }

        public NodeType FindNodeByKey(NodeKey key)
        {
            return (_nodesSource ?? Enumerable.Empty<NodeType>()).OfType<NodeType>().FirstOrDefault(n => Equals(GetPathValue(n, NodeKeyPath), key));
        }

        public LinkType AddLink(NodeType fromData, PortKey fromPort, NodeType toData, PortKey toPort)
        {
            return InsertLink(fromData, fromPort, toData, toPort);
        }

        public void RemoveLink(LinkType linkData)
        {
            IList links = _linksSource as IList;
            if (links != null)
            {
                links.Remove(linkData);
            }
        }

        /// <summary>
        /// The port arguments are ignored, so the new link data records only the from and to node
        /// keys. GoXam's GraphLinksModel also stores the port parameters on the link data.
        /// </summary>
        protected virtual LinkType InsertLink(NodeType fromdata, PortKey fromparam, NodeType todata, PortKey toparam)
        {
            LinkType link = (LinkType)Activator.CreateInstance(typeof(LinkType));
            SetPathValue(link, LinkFromPath, GetPathValue(fromdata, NodeKeyPath));
            SetPathValue(link, LinkToPath, GetPathValue(todata, NodeKeyPath));
            IList links = _linksSource as IList;
            if (links != null)
            {
                links.Add(link);
            }
            return link;
        }

        string IDiagramModel.GetCategoryForNodeData(object nodeData)
        {
            return Convert.ToString(GetPathValue(nodeData, NodeCategoryPath));
        }

        object IDiagramModel.GetFromNodeForLinkData(object linkData)
        {
            return FindByLinkPath(linkData, LinkFromPath);
        }

        object IDiagramModel.GetToNodeForLinkData(object linkData)
        {
            return FindByLinkPath(linkData, LinkToPath);
        }

        object IDiagramModel.AddLink(object fromData, object fromPort, object toData, object toPort)
        {
            return AddLink((NodeType)fromData, (PortKey)fromPort, (NodeType)toData, (PortKey)toPort);
        }

        private object FindByLinkPath(object linkData, string path)
        {
            object end = GetPathValue(linkData, path);
            return end is NodeType ? end : (end is NodeKey ? (object)FindNodeByKey((NodeKey)end) : null);
        }

        private void Replace(ref IEnumerable field, IEnumerable value)
        {
            INotifyCollectionChanged old = field as INotifyCollectionChanged;
            if (old != null)
            {
                old.CollectionChanged -= OnSourceChanged;
            }
            field = value;
            INotifyCollectionChanged added = value as INotifyCollectionChanged;
            if (added != null)
            {
                added.CollectionChanged += OnSourceChanged;
            }
            OnSourceChanged(this, null);
        }

        private void OnSourceChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            EventHandler handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private static object GetPathValue(object data, string path)
        {
            object current = data;
            foreach (string name in (path ?? string.Empty).Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
            {
                PropertyDescriptor property = current == null ? null : TypeDescriptor.GetProperties(current)[name];
                current = property == null ? null : property.GetValue(current);
            }
            return current;
        }

        private static void SetPathValue(object data, string path, object value)
        {
            PropertyDescriptor property = data == null || string.IsNullOrEmpty(path) ? null : TypeDescriptor.GetProperties(data)[path];
            if (property != null && !property.IsReadOnly)
            {
                property.SetValue(data, value);
            }
        }
    }
}
