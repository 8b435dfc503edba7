// Stands in for Northwoods.GoXam.Model.IDiagramModel: what a diagram reads from its model.
using System;
using System.Collections;

namespace Northwoods.GoXam.Model
{
    public interface IDiagramModel
    {
        event EventHandler Changed;

        IEnumerable NodesSource { get; set; }

        IEnumerable LinksSource { get; set; }

        bool Modifiable { get; set; }

        string GetCategoryForNodeData(object nodeData);

        object GetFromNodeForLinkData(object linkData);

        object GetToNodeForLinkData(object linkData);

        object AddLink(object fromData, object fromPort, object toData, object toPort);
    }
}
