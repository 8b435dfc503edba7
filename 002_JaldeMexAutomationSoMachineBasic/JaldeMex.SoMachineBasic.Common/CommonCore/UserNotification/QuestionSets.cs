namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// The sets of buttons a question can offer, each the combination of its responses.
    /// </summary>
    public enum QuestionSets
    {
        OkCancel = QuestionResponses.OkCancel,
        YesNo = QuestionResponses.YesNo,
        YesNoCancel = QuestionResponses.YesNoCancel
    }
}
