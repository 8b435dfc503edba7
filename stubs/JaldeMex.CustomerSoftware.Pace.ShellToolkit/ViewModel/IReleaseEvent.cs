// Stands in for the Pace ShellToolkit's IReleaseEvent: a view model that drops its event subscriptions.
namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel
{
    public interface IReleaseEvent
    {
        void UnsubscribeEvent();
    }
}
