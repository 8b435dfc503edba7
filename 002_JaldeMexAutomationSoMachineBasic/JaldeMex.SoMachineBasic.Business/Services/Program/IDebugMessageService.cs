using System;
using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Program
{
    /// <summary>
    /// The messages of the program check.
    /// </summary>
    public interface IDebugMessageService
    {
        event EventHandler<DebugMessageActivationEventArgs> OnDebugMessageActivated;

        event EventHandler<DebugMessageOrderingEventArgs> OnDebugMessageActivationOrdered;

        event EventHandler<DebugMessageReorderingEventArgs> OnDebugMessageReordered;

        ObservableCollection<DebugMessage> Messages { get; }

        /// <summary>
        /// The message the last ShowMessages selected, or null.
        /// </summary>
        DebugMessage SelectedMessage { get; }

        /// <summary>
        /// True when no message is an error.
        /// </summary>
        bool IsValidForCompilation { get; }

        /// <summary>
        /// True when no message stops a rung from being converted to IL.
        /// </summary>
        bool CanConvertAllRungsInIl { get; }

        /// <summary>
        /// Selects the first message about the rung of this controller.
        /// </summary>
        void SelectMessageByRungController(RungController rungController);

        /// <summary>
        /// Brings the messages about one ladder element of a rung up to date.
        /// </summary>
        void UpdateLadderMessage(IRungController rung, Controllers.ModuleProgramWorkspace.Ladder.ViewModels.LadderElementViewModel element);

        /// <summary>
        /// Replaces the messages of a Grafcet chart by those of its last check.
        /// </summary>
        void UpdateGrafcetMessages(Entities.Program.Pou.PouBase pou, System.Collections.Generic.IEnumerable<Controllers.ModuleProgramWorkspace.Debug.DebugMessageViewModelBase> messages);
    
        /// <summary>
        /// Shows every message, only warnings, only errors, or none of them.
        /// </summary>
        void ActivateEverything();

        void ActivateWarningMessage();

        void ActivateErrorMessage();

        void DesactivateEverything();

        void SetMessagesOrdering(object locker, bool isActivated);

        void ReorderMessages();
    }
}
