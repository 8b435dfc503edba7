/*
 * Answers the display editor's requests for user dialogs by forwarding them to DialogBoxHelper,
 * with this module as the dialog owner where a question is asked.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    /// <summary>
    /// The questions and reports of the display editor view.
    /// </summary>
    public partial class ModuleDisplay
    {
        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            // Returns the response the user picked from possibleResponses.
            return DialogBoxHelper.Ask(message, title, possibleResponses, this);
        }

        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            // Shows all messages in one informational box, one per line, each as its ToString
            // text, under the report name as title.
            DialogBoxHelper.Display(string.Join(System.Environment.NewLine, messages), reportName, InformationLevel.Information);
        }

        /// <summary>
        /// Tells the user that turning multilingual support off deactivated the languages.
        /// </summary>
        public void ShowMultilingualSupportDisabledConfirmation()
        {
            // The text and title come from two different localization resource classes.
            DialogBoxHelper.Display(LocalizationResources.DisplayMultilingualSupportDisabledConfirmation, DisplayModules.Resources.LocalizationResources.dlgRemarkTitle, InformationLevel.Information);
        }
    }
}
