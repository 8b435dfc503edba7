using System;
using System.Windows;
using System.Windows.Threading;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    /// <summary>
    /// Runs code on the thread of the user interface, from timers and other threads.
    /// </summary>
    public static class AsyncHelper
    {
        /// <summary>
        /// Runs the action at once when called on the interface thread (or when there is no
        /// application); otherwise hands it to that thread, waiting for it unless asynchronous.
        /// </summary>
        public static void ExecuteActionInMainThread(Action action, bool asynchronous = false)
        {
            Application application = Application.Current;
            Dispatcher dispatcher = application != null ? application.Dispatcher : null;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else if (asynchronous)
            {
                dispatcher.BeginInvoke(action);
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }
    }
}
