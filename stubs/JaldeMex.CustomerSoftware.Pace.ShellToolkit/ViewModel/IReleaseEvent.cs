// Stands in for the Pace ShellToolkit's IReleaseEvent: a view model that detaches its event handlers when discarded.
namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel
{
    public interface IReleaseEvent
    {
        void UnsubscribeEvent();
    }
}
