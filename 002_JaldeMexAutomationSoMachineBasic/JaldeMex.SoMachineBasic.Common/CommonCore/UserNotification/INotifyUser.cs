namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// Asks the user a question, as the service locator gives it.
    /// </summary>
    public interface INotifyUser
    {
        /// <summary>Asks with the given buttons and icon; returns the button chosen.</summary>
        QuestionResponses Ask(string message, QuestionResponses possibleResponses, QuestionIcons icon);
    }
}
