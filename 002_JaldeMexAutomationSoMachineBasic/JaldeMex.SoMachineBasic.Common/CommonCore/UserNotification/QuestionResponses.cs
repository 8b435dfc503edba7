using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// The answers a question offers (several may be combined) and the one the user gave.
    /// </summary>
    [Flags]
    public enum QuestionResponses
    {
        None = 0,
        Ok = 1,
        OK = Ok,
        Cancel = 2,
        Yes = 4,
        No = 8,
        NotConfigureOptions = 16,
        OkCancel = Ok | Cancel,
        YesNo = Yes | No,
        YesNoCancel = Yes | No | Cancel
    }
}
