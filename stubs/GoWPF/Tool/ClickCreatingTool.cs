// Stands in for Northwoods.GoXam.Tool.ClickCreatingTool: adds a node where the user double-clicks the background.
using System.Collections;
using System.Windows;

namespace Northwoods.GoXam.Tool
{
    public class ClickCreatingTool : DiagramTool
    {
        public object PrototypeData { get; set; }

        public virtual void InsertNode(Point position)
        {
            IList nodes = Diagram.Model == null ? null : Diagram.Model.NodesSource as IList;
            if (nodes != null && PrototypeData != null && Diagram.Model.Modifiable)
            {
                nodes.Add(PrototypeData);
            }
        }
    }
}
