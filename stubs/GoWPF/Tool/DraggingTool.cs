// Stands in for Northwoods.GoXam.Tool.DraggingTool: moves the selected nodes with the mouse and drops them.
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Northwoods.GoXam.Tool
{
    public class DraggingTool : DiagramTool
    {
        private Dictionary<Node, Point> _origins = new Dictionary<Node, Point>();

        public override bool CanStart()
        {
            return base.CanStart() && Diagram.Model != null && Diagram.Model.Modifiable && Diagram.SelectedParts.OfType<Node>().Any();
        }

        public override void DoStart()
        {
            base.DoStart();
            _origins = Diagram.SelectedParts.OfType<Node>().ToDictionary(n => n, n => n.Location);
        }

        public override void DoMouseMove()
        {
            DragOver(Diagram.LastMousePointInModel, true, MayCopy());
        }

        public override void DoMouseUp()
        {
            DropOnto(Diagram.LastMousePointInModel);
            DoStop();
        }

        /// <summary>
        /// Always false in this stub, so a drag never copies. GoXam's DraggingTool allows a copy
        /// when the control key is held and the diagram allows copying.
        /// </summary>
        protected virtual bool MayCopy()
        {
            return false;
        }

        protected virtual void DragOver(Point pt, bool moving, bool copying)
        {
            Vector offset = pt - StartPoint;
            foreach (KeyValuePair<Node, Point> origin in _origins)
            {
                origin.Key.Location = origin.Value + offset;
            }
        }

        protected virtual void DropOnto(Point position)
        {
        }
    }
}
