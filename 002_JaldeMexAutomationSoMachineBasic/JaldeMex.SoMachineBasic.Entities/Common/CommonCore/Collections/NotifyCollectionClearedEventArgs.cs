using System;
using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Collections
{
    /// <summary>
    /// The items a collection held when it was cleared.
    /// </summary>
    public class NotifyCollectionClearedEventArgs<T> : EventArgs
    {
        public NotifyCollectionClearedEventArgs(IList<T> clearedItems)
        {
            ClearedItems = clearedItems;
        }

        public IList<T> ClearedItems { get; private set; }
    }
}
