/*
 * Shows localized yes/no confirmation dialogs for the ladder program editor through
 * DialogBoxHelper.Ask and turns each answer into a bool. A method returns true only when the user
 * picks Yes. The methods share no state and can be called in any order.
 */
using System;
using System.Globalization;

using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using UserNotification = JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    public static class ProgramViewDialogHelper
    {
        /// <summary>
        /// Asks for confirmation to send the online changes of a rung
        /// </summary>
        public static bool ConfirmSendOnlineChanges(RungController rung)
        {
            // The rung's displayed name is inserted into the localized template using the current
            // culture, so rung and its RungViewModel must be non-null or a NullReferenceException
            // is thrown.
            String msg = String.Format(CultureInfo.CurrentCulture, DisplayModules.Resources.LocalizationResources.dlgSendOnlineChange, rung.RungViewModel.DisplayedName);
            UserNotification.QuestionResponses result = DialogBoxHelper.Ask(msg, DisplayModules.Resources.LocalizationResources.dlgRemarkTitle, UserNotification.QuestionSets.YesNo);
            // Any response other than Yes counts as a refusal.
            return UserNotification.QuestionResponses.Yes == result;
        }

        /// <summary>
        /// Asks the user if he want to increase the cell number
        /// </summary>
        public static bool ConfirmIncreaseColumnCount()
        {
            String msg = DisplayModules.Resources.LocalizationResources.dlgNotEnoughColumn;

            UserNotification.QuestionResponses result = DialogBoxHelper.Ask(msg, DisplayModules.Resources.LocalizationResources.dlgQuestionTitle, UserNotification.QuestionSets.YesNo);

            return UserNotification.QuestionResponses.Yes == result;
        }

        /// <summary>
        /// Asks the user if he want to increase the cell number for conversion
        /// </summary>
        public static bool ConfirmIncreaseColumnCountForConversion(int minColumn)
        {
            // String.Format is given no provider, so it also uses the current culture; for
            // example, a minColumn of 12 fills the template's placeholder with "12". Unlike
            // ConfirmIncreaseColumnCount, the question carries the count and the
            // dlgNotEnoughColumn text goes as a separate extra argument.
            UserNotification.QuestionResponses result = DialogBoxHelper.Ask(String.Format(DisplayModules.Resources.LocalizationResources.dlgNotEnoughColumnForConversionQuestion, minColumn),
                DisplayModules.Resources.LocalizationResources.dlgQuestionTitle,
                DisplayModules.Resources.LocalizationResources.dlgNotEnoughColumn, UserNotification.QuestionSets.YesNo);
            return UserNotification.QuestionResponses.Yes == result;
        }


        /// <summary>
        /// Asks the user if he want to accept lost changes
        /// </summary>
        public static bool ConfirmLostChanges(bool isDisconnecting)
        {
            // Disconnecting picks its own lost-changes message. Both cases use the warning title
            // rather than the question title.
            String msg = isDisconnecting ? DisplayModules.Resources.LocalizationResources.dlgLooseChangesOnDisconnection : DisplayModules.Resources.LocalizationResources.dlgLooseChanges;
            UserNotification.QuestionResponses result = DialogBoxHelper.Ask(msg, DisplayModules.Resources.LocalizationResources.WarningPopupTitle, UserNotification.QuestionSets.YesNo);
            
            return UserNotification.QuestionResponses.Yes == result;
        }
    }
}
