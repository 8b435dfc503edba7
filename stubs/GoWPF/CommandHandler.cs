// Stands in for Northwoods.GoXam.CommandHandler: the diagram's edit commands, asked first whether they can run.
using System.Collections;
using System.Linq;

namespace Northwoods.GoXam
{
    public class CommandHandler
    {
        public Diagram Diagram { get; internal set; }

        public virtual bool CanDelete()
        {
            return Diagram != null && Diagram.Model != null && Diagram.Model.Modifiable && Diagram.SelectedParts.Any();
        }

        public virtual bool CanCopy()
        {
            return Diagram != null && Diagram.SelectedParts.OfType<Node>().Any();
        }

        public virtual bool CanCut()
        {
            return CanCopy() && CanDelete();
        }

        /// <summary>
        /// Paste, undo and edit are never offered here, and Copy, Paste, Undo and Edit do nothing,
        /// while GoXam's handler uses the clipboard and the model's undo manager.
        /// </summary>
        public virtual bool CanPaste()
        {
            return false;
        }

        public virtual bool CanUndo()
        {
            return false;
        }

        public virtual bool CanEdit()
        {
            return false;
        }

        public virtual void Delete()
        {
            IList nodes = Diagram.Model.NodesSource as IList;
            IList links = Diagram.Model.LinksSource as IList;
            foreach (Part part in Diagram.SelectedParts.ToList())
            {
                IList source = part is Node ? nodes : links;
                if (source != null)
                {
                    source.Remove(part.Data);
                }
            }
        }

        public virtual void Copy()
        {
        }

        public virtual void Cut()
        {
            Copy();
            Delete();
        }

        public virtual void Paste()
        {
        }

        public virtual void Undo()
        {
        }

        public virtual void Edit()
        {
        }
    }
}
