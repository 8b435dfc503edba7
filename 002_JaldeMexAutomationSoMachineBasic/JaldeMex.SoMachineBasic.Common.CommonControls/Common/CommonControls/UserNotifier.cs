using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls
{
    /// <summary>
    /// Asks the user with a message box over the main window, the service registered for
    /// <see cref="INotifyUser"/>.
    /// </summary>
    public class UserNotifier : INotifyUser
    {
        public QuestionResponses Ask(string message, QuestionResponses possibleResponses, QuestionIcons icon)
        {
            var mainWindow = Application.Current != null ? Application.Current.MainWindow : null;
            string title = mainWindow != null ? mainWindow.Title : null;
            return DialogBoxHelper.Ask(message, title ?? string.Empty, possibleResponses, (FrameworkElement)null);
        }
    }
}
