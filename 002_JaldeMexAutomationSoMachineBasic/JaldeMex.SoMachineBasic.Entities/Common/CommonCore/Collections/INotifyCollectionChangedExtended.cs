using System.Collections.Specialized;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Collections
{
    /// <summary>
    /// A collection whose change handlers can be put first in line, ahead of those already
    /// subscribed.
    /// </summary>
    public interface INotifyCollectionChangedExtended : INotifyCollectionChanged
    {
        void InsertHandler(NotifyCollectionChangedEventHandler handler);
    }
}
