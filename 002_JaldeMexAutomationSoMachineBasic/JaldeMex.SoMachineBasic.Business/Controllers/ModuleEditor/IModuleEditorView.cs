using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// What the configuration editor asks of its view: questions and messages to the user.
    /// </summary>
    public interface IModuleEditorView : ICommonView
    {
        void DisplayUncompatibleExpansion(string cpuReference, IEnumerable<string> uncompatibleExpansions);

        bool AskReplaceModuleLoosingSymbolOrCommentConfirmation(string sourceModuleRef, string destModuleRef);

        /// <summary>
        /// Whether the configuration page shown has edits not applied yet.
        /// </summary>
        bool IsConfigurationApplyable();

        /// <summary>
        /// Asks whether to apply the pending edits of the page shown, and applies or drops them.
        /// </summary>
        void AskApplyMappingChanges();
    }
}
