/*
 * Calls the handlers kept in its own front list on every change, before those subscribed through
 * the base event. After a Clear it raises a separate event that lists the removed items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Collections
{
    /// <summary>
    /// An observable collection that also tells, on Clear, which items it held (a Reset carries
    /// none), and lets a handler be called before the others.
    /// </summary>
    public class ObservableCollectionExtended<T> : ObservableCollection<T>, INotifyCollectionChangedExtended
    {
        /// <summary>
        /// Handlers run in list order, so the one inserted last runs first; removing a handler
        /// through CollectionChanged also drops it from here.
        /// </summary>
        private readonly List<NotifyCollectionChangedEventHandler> _firstHandlers = new List<NotifyCollectionChangedEventHandler>();

        public ObservableCollectionExtended()
        {
        }

        public ObservableCollectionExtended(IEnumerable<T> items)
            : base(items)
        {
        }

        public event EventHandler<NotifyCollectionClearedEventArgs<T>> CollectionCleared;

        public override event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { base.CollectionChanged += value; }
            remove
            {
                _firstHandlers.Remove(value);
                base.CollectionChanged -= value;
            }
        }

        public void InsertHandler(NotifyCollectionChangedEventHandler handler)
        {
            if (handler != null)
            {
                _firstHandlers.Insert(0, handler);
            }
        }

        public void AddRange(IEnumerable<T> items)
        {
            // The source is copied first, so this collection can be passed in without failing
            // while it grows. Each item raises its own Add event.
            foreach (var item in items.ToList())
            {
                Add(item);
            }
        }

        protected override void ClearItems()
        {
            // The items are copied before the base clear empties the list. The Reset raised inside
            // the base clear reaches handlers before CollectionCleared does.
            var cleared = this.ToList();
            base.ClearItems();
            var handler = CollectionCleared;
            if (handler != null)
            {
                handler(this, new NotifyCollectionClearedEventArgs<T>(cleared));
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // A copy of the list is looped over, so a front handler may insert or remove handlers
            // while it runs.
            foreach (var first in _firstHandlers.ToList())
            {
                first(this, e);
            }
            base.OnCollectionChanged(e);
        }
    }
}
