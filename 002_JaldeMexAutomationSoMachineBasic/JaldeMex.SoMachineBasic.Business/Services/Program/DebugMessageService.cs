using System;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Program
{
    public class DebugMessageService : IDebugMessageService
    {
        public DebugMessageService()
        {
            Messages = new ObservableCollection<DebugMessage>();
        }

        public event EventHandler<DebugMessageActivationEventArgs> OnDebugMessageActivated;

        public event EventHandler<DebugMessageOrderingEventArgs> OnDebugMessageActivationOrdered;

        public event EventHandler<DebugMessageReorderingEventArgs> OnDebugMessageReordered;

        public ObservableCollection<DebugMessage> Messages { get; private set; }

        /// <summary>
        /// The kind of messages the message list shows.
        /// </summary>
        public DebugMessageType ActiveMessageType { get; private set; } = DebugMessageType.All;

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

        private void Activate(DebugMessageType type)
        {
            ActiveMessageType = type;
            var handler = OnDebugMessageActivated;
            if (handler != null)
            {
                handler(this, new DebugMessageActivationEventArgs(type));
            }
        }
    }
}
