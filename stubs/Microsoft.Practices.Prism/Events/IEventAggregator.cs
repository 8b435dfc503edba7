// Stands in for Prism 4's Microsoft.Practices.Prism.Events.IEventAggregator.
namespace Microsoft.Practices.Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }
}
