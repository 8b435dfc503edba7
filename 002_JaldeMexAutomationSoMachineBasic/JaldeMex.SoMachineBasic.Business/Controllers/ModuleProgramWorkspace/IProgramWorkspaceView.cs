using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// What the program workspace controller asks of its view.
    /// </summary>
    public interface IProgramWorkspaceView
    {
        void ExpandConfiguration();

        void AskApplyMappingChanges();

        void ShowExportConstantsPopup();

        void ShowImportConstantsPopup();

        void ShowExportWatchlistsPopup();

        void ShowImportWatchlistsPopup();

        /// <summary>
        /// Asks for a folder; null when the user cancels.
        /// </summary>
        string GetDirectoryPath();

        /// <summary>
        /// Asks for a file to open; null when the user cancels.
        /// </summary>
        string GetFilePath(bool multiple = false);

        void CloseCsvView();

        /// <summary>Gives the keyboard focus back to the editor of the selected unit.</summary>
        void SetFocusToPouView();

        /// <summary>Asks a question whose message and title are resource keys.</summary>
        QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses);
    }
}
