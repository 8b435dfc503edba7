using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Program
{
    public class DebugMessageService : IDebugMessageService
    {
        public DebugMessageService()
        {
            Messages = new ObservableCollection<DebugMessage>();
            Messages.CollectionChanged += OnMessagesChanged;
            // A newly loaded project replaces the message set: the old project's messages go.
            SoMachineBasicContext.Instance.CurrentProject.NewProjectLoading += (sender, args) => Messages.Clear();
        }

        public event EventHandler<DebugMessageActivationEventArgs> OnDebugMessageActivated;

        public event EventHandler<DebugMessageOrderingEventArgs> OnDebugMessageActivationOrdered;

        public event EventHandler<DebugMessageReorderingEventArgs> OnDebugMessageReordered;

        public ObservableCollection<DebugMessage> Messages { get; private set; }

        public DebugMessage SelectedMessage { get; private set; }

        public bool IsValidForCompilation
        {
            get { return !Messages.Any(m => m.Level == MessageLevel.ERRORS || m.Level == MessageLevel.ERRORS_DIOCT); }
        }

        public bool CanConvertAllRungsInIl
        {
            get { return !Messages.Any(m => m.PreventsIlConversion); }
        }

        public void SelectMessageByRungController(RungController rungController)
        {
            SelectedMessage = rungController == null ? null : Messages.FirstOrDefault(m => m.Rung == rungController.Entity);
            ReorderMessages();
        }
    
        /// <summary>
        /// Replaces the messages about the element: a contact, coil or block whose operand is
        /// empty or names no object of the project gets an error.
        /// </summary>
        public void UpdateLadderMessage(IRungController rung, LadderElementViewModel element)
        {
            if (rung == null || element == null)
            {
                return;
            }
            foreach (var old in Messages.Where(m => m.Rung == rung.Entity && m.Element == element.Entity).ToList())
            {
                Messages.Remove(old);
            }
            var device = element as DeviceBasedLadderElementViewModel;
            if (device == null || device.ValidationState == DeviceBasedLadderElementValidationStates.Valid)
            {
                return;
            }
            string text = device.ValidationState == DeviceBasedLadderElementValidationStates.EmptyDescriptor
                ? string.Format("The element in row {0}, column {1} has no operand.", element.Row, element.Column)
                : string.Format("'{0}' is not an object of the project.", element.Descriptor);
            Messages.Add(new DebugMessage(MessageLevel.ERRORS, text, rung.Entity) { Element = element.Entity });
        }

        public void UpdateGrafcetMessages(Entities.Program.Pou.PouBase pou, System.Collections.Generic.IEnumerable<DebugMessageViewModelBase> messages)
        {
            foreach (var old in Messages.Where(m => m.Pou == pou).ToList())
            {
                Messages.Remove(old);
            }
            foreach (var message in messages)
            {
                // A chart's error is a program error: the list's error filter and the compile check read that level.
                Messages.Add(new DebugMessage(message.Level == MessageLevel.Error ? MessageLevel.SourceCodeError : message.Level, message.Message, null) { Pou = pou });
            }
        }

        public void ActivateEverything()
        {
            Activate(DebugMessageType.All);
        }

        public void ActivateWarningMessage()
        {
            Activate(DebugMessageType.Warning);
        }

        public void ActivateErrorMessage()
        {
            Activate(DebugMessageType.Error);
        }

        public void DesactivateEverything()
        {
            Activate(DebugMessageType.None);
        }

        /// <summary>
        /// Stops (isActivated false) or starts again the grouping and sorting of the message list
        /// on behalf of a locker, e.g. during a long run of changes.
        /// </summary>
        public void SetMessagesOrdering(object locker, bool isActivated)
        {
            var handler = OnDebugMessageActivationOrdered;
            if (handler != null)
            {
                handler(this, new DebugMessageOrderingEventArgs(locker, isActivated));
            }
        }

        /// <summary>
        /// Asks the message list to sort its messages again.
        /// </summary>
        public void ReorderMessages()
        {
            var handler = OnDebugMessageReordered;
            if (handler != null)
            {
                handler(this, new DebugMessageReorderingEventArgs());
            }
        }

        /// <summary>
        /// The program status that the Programming tab icon shows follows the messages: errors when
        /// one is an error, else warnings when one is a warning, else no message.
        /// </summary>
        private void OnMessagesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SoMachineBasicContext.Instance.ApplicationContext.ProgramStatus = Messages.Any(m => DebugMessageViewModel.IsError(m.Level)) ? MessageLevel.ERRORS
                : Messages.Any(m => DebugMessageViewModel.IsWarning(m.Level)) ? MessageLevel.WARNINGS : MessageLevel.NoMessage;
        }

        private void Activate(DebugMessageType type)
        {
            var handler = OnDebugMessageActivated;
            if (handler != null)
            {
                handler(this, new DebugMessageActivationEventArgs(type));
            }
        }
    }
}
