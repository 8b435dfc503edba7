/*
 * Gives chart elements an Id, a grid position and links to their neighbours, where each end is
 * either one element or an observable collection of elements, chosen by the type arguments. The
 * add and remove methods hide that choice: on a single end they replace or clear the value, on a
 * collection end they add or remove items. Successors and Predecessors turn either kind of end
 * into a list, and changes to Row, Column, From and To raise PropertyChanged. Subclasses supply
 * CreateCopy, which CopyUnlinked uses to copy an element with its position.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>
    /// A chart element whose From and To ends are each either one element or a collection of
    /// elements (forks have several To, junctions several From).
    /// </summary>
    public abstract class GrafcetElementBase<TFrom, TTo> : IGrafcetElement
        where TFrom : class
        where TTo : class
    {
        private TFrom _from;
        private TTo _to;
        private int _row;
        private int _column;

        protected GrafcetElementBase(GrafcetElementType elementType)
        {
            Id = Guid.NewGuid();
            ElementType = elementType;
            // An end typed as IGrafcetElement starts null; any other type starts as a new
            // ObservableCollection<IGrafcetElement>, so that type argument must accept the
            // collection, or the cast throws InvalidCastException when the element is built.
            _from = typeof(TFrom) == typeof(IGrafcetElement) ? null : (TFrom)(object)new ObservableCollection<IGrafcetElement>();
            _to = typeof(TTo) == typeof(IGrafcetElement) ? null : (TTo)(object)new ObservableCollection<IGrafcetElement>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Guid Id { get; set; }

        public GrafcetElementType ElementType { get; private set; }

        public virtual string ElementName
        {
            get { return ElementType.ToString(); }
        }

        public int Row
        {
            get { return _row; }
            set
            {
                if (_row != value)
                {
                    _row = value;
                    RaisePropertyChanged("Row");
                }
            }
        }

        public int Column
        {
            get { return _column; }
            set
            {
                if (_column != value)
                {
                    _column = value;
                    RaisePropertyChanged("Column");
                }
            }
        }

        public TFrom From
        {
            get { return _from; }
            set
            {
                // Compares references, so assigning the same element or collection raises nothing;
                // items added to a collection end raise the collection's own events, not a From or
                // To change.
                if (_from != value)
                {
                    _from = value;
                    RaisePropertyChanged("From");
                }
            }
        }

        public TTo To
        {
            get { return _to; }
            set
            {
                if (_to != value)
                {
                    _to = value;
                    RaisePropertyChanged("To");
                }
            }
        }

        public IEnumerable<IGrafcetElement> Successors
        {
            get { return Ends(_to); }
        }

        public IEnumerable<IGrafcetElement> Predecessors
        {
            get { return Ends(_from); }
        }

        public void AddTo(IGrafcetElement element)
        {
            // On a single end the new element replaces any earlier one; on a collection end an
            // element already present is not added twice.
            var many = _to as ObservableCollection<IGrafcetElement>;
            if (many == null)
            {
                To = (TTo)element;
            }
            else if (!many.Contains(element))
            {
                many.Add(element);
            }
        }

        public void RemoveTo(IGrafcetElement element)
        {
            // Removing an absent element changes nothing; a single end is cleared only when it
            // holds this very element.
            var many = _to as ObservableCollection<IGrafcetElement>;
            if (many != null)
            {
                many.Remove(element);
            }
            else if (_to == element)
            {
                To = null;
            }
        }

        public void AddFrom(IGrafcetElement element)
        {
            var many = _from as ObservableCollection<IGrafcetElement>;
            if (many == null)
            {
                From = (TFrom)element;
            }
            else if (!many.Contains(element))
            {
                many.Add(element);
            }
        }

        public void RemoveFrom(IGrafcetElement element)
        {
            var many = _from as ObservableCollection<IGrafcetElement>;
            if (many != null)
            {
                many.Remove(element);
            }
            else if (_from == element)
            {
                From = null;
            }
        }

        public IGrafcetElement CopyUnlinked()
        {
            // Only Row and Column are copied here, after CreateCopy; this method sets no From or
            // To.
            var copy = CreateCopy();
            copy.Row = Row;
            copy.Column = Column;
            return copy;
        }

        protected abstract IGrafcetElement CreateCopy();

        protected void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private static IEnumerable<IGrafcetElement> Ends(object end)
        {
            // The result is a new array or list, so callers may change links while enumerating it;
            // a null end gives an empty sequence.
            var single = end as IGrafcetElement;
            if (single != null)
            {
                return new[] { single };
            }
            var many = end as IEnumerable<IGrafcetElement>;
            return many != null ? many.ToList() : Enumerable.Empty<IGrafcetElement>();
        }
    }
}
