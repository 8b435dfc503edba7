using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    /// <summary>
    /// Runs work on the thread of the user interface, from a timer or worker thread.
    /// </summary>
    public static class AsyncHelper
    {
        /// <summary>
        /// Runs the action on the main thread: queued when asynchronous, else waited for; after
        /// the delay (ms) when one is given. Without an application it runs on the calling thread.
        /// </summary>
        public static void ExecuteActionInMainThread(Action action, bool asynchronous = false, int delayMilliseconds = 0)
        {
            if (delayMilliseconds > 0)
            {
                Task.Delay(delayMilliseconds).ContinueWith(t => ExecuteActionInMainThread(action, asynchronous));
                return;
            }

            Application application = Application.Current;
            Dispatcher dispatcher = application == null ? null : application.Dispatcher;
            if (dispatcher == null || (dispatcher.CheckAccess() && !asynchronous))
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

        /// <summary>
        /// Tells the user when an exchange with the controller failed (and when it succeeded, if
        /// asked); true on success.
        /// </summary>
        public static bool TestActionResult(ActionResult result, bool reportSuccess)
        {
            bool success = result != null && result.Success;
            if ((!success || reportSuccess) && Microsoft.Practices.ServiceLocation.ServiceLocator.IsLocationProviderSet)
            {
                string message = result != null && !string.IsNullOrEmpty(result.Message) ? result.Message : (success ? "The operation succeeded." : "The operation failed.");
                Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<INotifyUser>().Ask(message, QuestionResponses.Ok, success ? QuestionIcons.Information : QuestionIcons.Error);
            }
            return success;
        }

        /// <summary>
        /// Lets the dispatcher of the calling thread run what is queued (layout, rendering) before
        /// going on.
        /// </summary>
        public static void DoEvents()
        {
            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(f =>
            {
                ((DispatcherFrame)f).Continue = false;
                return null;
            }), frame);
            Dispatcher.PushFrame(frame);
        }
    }
}
