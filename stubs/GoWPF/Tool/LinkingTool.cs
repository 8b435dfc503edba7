// Stands in for Northwoods.GoXam.Tool's LinkingBaseTool and LinkingTool: draws a new link between two ports through the model.
using System.Windows;
using System.Windows.Media;

namespace Northwoods.GoXam.Tool
{
    public abstract class LinkingBaseTool : DiagramTool
    {
        public FrameworkElement StartPort { get; protected set; }

        public FrameworkElement TargetPort { get; protected set; }

        public bool Forwards { get; protected set; }

        public virtual bool IsValidLink(Node fromnode, FrameworkElement fromport, Node tonode, FrameworkElement toport)
        {
            return fromnode != null && tonode != null && fromnode != tonode && Diagram.Model != null && Diagram.Model.Modifiable;
        }

        protected Node FindNodeAt(Point modelPoint)
        {
            foreach (Node node in Diagram.Nodes)
            {
                if (node.Bounds.Contains(modelPoint))
                {
                    return node;
                }
            }
            return null;
        }
    }

    public class LinkingTool : LinkingBaseTool
    {
        /// <summary>
        /// This stub treats a whole node as its only port and passes null ports to the model. GoXam
        /// looks for port elements marked as link sources or targets and uses their port ids.
        /// </summary>
        public override void DoStart()
        {
            base.DoStart();
            Forwards = true;
            Node start = FindNodeAt(StartPoint);
            StartPort = start;
            TargetPort = null;
        }

        public override void DoMouseMove()
        {
            TargetPort = FindNodeAt(Diagram.LastMousePointInModel);
        }

        public override void DoMouseUp()
        {
            Node from = StartPort as Node;
            Node to = TargetPort as Node;
            if (IsValidLink(from, null, to, null))
            {
                Diagram.Model.AddLink(from.Data, null, to.Data, null);
            }
            StartPort = null;
            TargetPort = null;
            DoStop();
        }
    }
}
