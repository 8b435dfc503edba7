// Stands in for the Pace ShellToolkit's EventArgs<T>: event data carrying one item.
namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Extensions
{
    public class EventArgs<T> : System.EventArgs
    {
        public EventArgs(T item)
        {
            Item = item;
        }

        public T Item { get; private set; }
    }
}
