using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Collections
{
    /// <summary>
    /// An observable collection that also tells, on Clear, which items it held (a Reset carries none).
    /// </summary>
    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {
        public event EventHandler<NotifyCollectionClearedEventArgs<T>> CollectionCleared;

        protected override void ClearItems()
        {
            var cleared = this.ToList();
            base.ClearItems();
            var handler = CollectionCleared;
            if (handler != null)
            {
                handler(this, new NotifyCollectionClearedEventArgs<T>(cleared));
            }
        }
    }
}
