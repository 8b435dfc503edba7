using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// Answers of a question to the user; combined, the buttons a question offers. Ok counts as Yes.
    /// </summary>
    [Flags]
    public enum QuestionResponses
    {
        None = 0,
        Yes = 1,
        Ok = Yes,
        OK = Yes,
        No = 2,
        Cancel = 4,
        NotConfigureOptions = 8,
        YesNo = Yes | No,
        YesNoCancel = Yes | No | Cancel,
        OkCancel = Ok | Cancel
    }
}
