namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// The icon shown beside a question.
    /// </summary>
    public enum QuestionIcons
    {
        None,
        Question,
        Information,
        Warning,
        Error
    }
}
