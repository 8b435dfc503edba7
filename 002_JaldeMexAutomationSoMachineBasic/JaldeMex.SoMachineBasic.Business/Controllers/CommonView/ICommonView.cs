using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView
{
    /// <summary>
    /// A view that can tell the user something, ask a question and show a report.
    /// </summary>
    public interface ICommonView
    {
        void Display(string message, string title, InformationLevel level);

        QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses);

        void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false);
    }
}
