// Stands in for Prism 4's Microsoft.Practices.Prism.Events.ThreadOption.
namespace Microsoft.Practices.Prism.Events
{
    public enum ThreadOption
    {
        PublisherThread,
        UIThread,
        BackgroundThread
    }
}
