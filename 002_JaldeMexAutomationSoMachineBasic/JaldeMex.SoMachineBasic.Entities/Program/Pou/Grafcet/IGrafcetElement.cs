using System;
using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>
    /// An element of a Grafcet chart placed in a cell of its grid.
    /// </summary>
    public interface IGrafcetElement : INotifyPropertyChanged
    {
        Guid Id { get; set; }

        GrafcetElementType ElementType { get; }

        string ElementName { get; }

        int Row { get; set; }

        int Column { get; set; }

        /// <summary>
        /// The elements this one leads to (its To end, single or several).
        /// </summary>
        System.Collections.Generic.IEnumerable<IGrafcetElement> Successors { get; }

        /// <summary>
        /// The elements that lead to this one (its From end, single or several).
        /// </summary>
        System.Collections.Generic.IEnumerable<IGrafcetElement> Predecessors { get; }

        /// <summary>
        /// Links the element to the To end (replacing a single end, adding to a multiple one).
        /// </summary>
        void AddTo(IGrafcetElement element);

        void RemoveTo(IGrafcetElement element);

        void AddFrom(IGrafcetElement element);

        void RemoveFrom(IGrafcetElement element);

        /// <summary>
        /// A copy with a new id, in the same cell, with no links.
        /// </summary>
        IGrafcetElement CopyUnlinked();
    }
}
