/*
 * Lists the calls the symbol list controller makes on its view: popups, file pickers, questions,
 * the switch between editable and read-only columns, and the import report.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Symbols
{
    /// <summary>
    /// The symbol list view as its controller drives it: popups, file choices, questions and the
    /// columns that can be edited.
    /// </summary>
    public interface ISymbolListView
    {
        void AskApplyMappingChanges();

        void BringItemIntoView(IDataConfigurationViewModel item);

        /// <summary>
        /// The controller deletes default symbols only on Yes.
        /// </summary>
        QuestionResponses ConfirmDefaultSymbolsDeletion();

        QuestionResponses ShowUsedDefaultSymbolsWarning(List<string> usedDefaultSymbolErrors);

        void ShowImportSymbols();

        void ShowExportSymbols();

        void CloseCsvView();

        /// <summary>
        /// The three path methods return null on cancel; the controller then keeps its previous
        /// value or writes nothing.
        /// </summary>
        string GetFilePath();

        string GetDirectoryPath();

        string SaveToFilePath();

        void ShowEditableSymbolColumnOnly();

        void ShowReadOnlyColumnsOnly();

        void Display(string message, string title, InformationLevel level);

        /// <summary>
        /// allowSave lets the user save the report; after an import with refused lines the
        /// controller passes true.
        /// </summary>
        void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false);
    }
}
