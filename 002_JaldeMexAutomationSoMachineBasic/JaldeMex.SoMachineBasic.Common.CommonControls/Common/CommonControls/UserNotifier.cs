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
            return DialogBoxHelper.Ask(message, Application.Current?.MainWindow?.Title ?? string.Empty, possibleResponses, (FrameworkElement)null);
        }
    }
}
