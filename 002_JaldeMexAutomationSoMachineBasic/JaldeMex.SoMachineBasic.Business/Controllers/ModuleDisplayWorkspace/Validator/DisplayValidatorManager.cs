using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator
{
    /// <summary>
    /// Gathers the messages of the display validators into one list and the display status. The
    /// list is not rebuilt while any caller has disabled its updates.
    /// </summary>
    public class DisplayValidatorManager
    {
        private static DisplayValidatorManager _instance;
        private readonly List<IDisplayValidator> _validators = new List<IDisplayValidator>();
        private readonly HashSet<object> _updateDisablers = new HashSet<object>();

        public static DisplayValidatorManager Instance
        {
            get { return _instance ?? (_instance = new DisplayValidatorManager()); }
        }

        private List<DisplayMessage> _messageList = new List<DisplayMessage>();

        public List<DisplayMessage> MessageList
        {
            get { return _messageList; }
            private set { _messageList = value; }
        }

        public bool IsUpdateEnabled
        {
            get { return _updateDisablers.Count == 0; }
        }

        public void Register(IDisplayValidator validator)
        {
            if (!_validators.Contains(validator))
            {
                _validators.Add(validator);
            }
        }

        public void DisableUpdateMessageList(object caller)
        {
            _updateDisablers.Add(caller);
        }

        public void EnableUpdateMessageList(object caller)
        {
            _updateDisablers.Remove(caller);
        }

        /// <summary>
        /// Forgets the validators of the pages (a new project is loaded); root validators, which
        /// have no page, are kept with their messages cleared.
        /// </summary>
        public void CleanValidator()
        {
            _validators.RemoveAll(v => v.Page != null);
            _validators.ForEach(v => v.Messages.Clear());
            MessageList = new List<DisplayMessage>();
        }

        /// <summary>
        /// Rebuilds the message list from the validators and sets the display status to the worst level.
        /// </summary>
        public void UpdateMessageList()
        {
            if (!IsUpdateEnabled)
            {
                return;
            }
            MessageList = _validators.SelectMany(v => v.Messages).ToList();
            var context = SoMachineBasicContext.Instance.ApplicationContext;
            if (context != null)
            {
                context.DisplayStatus = WorstLevel(MessageList);
            }
        }

        /// <summary>
        /// Validates again: each validator checks what it holds, then the message list is rebuilt.
        /// </summary>
        public void ValidateAll()
        {
            foreach (IDisplayValidator validator in _validators.ToList())
            {
                validator.Validate();
            }

            UpdateMessageList();
        }

        /// <summary>
        /// Checks the pages and their I/O elements; true when a validator reports an error.
        /// </summary>
        public bool ValidateIoElements()
        {
            ValidateAll();
            return _validators.SelectMany(v => v.Messages).Any(m => m.Level == DeviceMessageLevel.Error);
        }

        public static DeviceMessageLevel WorstLevel(IEnumerable<DisplayMessage> messages)
        {
            var levels = messages.Select(m => m.Level).ToList();
            if (levels.Contains(DeviceMessageLevel.Error))
            {
                return DeviceMessageLevel.Error;
            }
            if (levels.Contains(DeviceMessageLevel.Warning) || levels.Contains(DeviceMessageLevel.Warn))
            {
                return DeviceMessageLevel.Warning;
            }
            return DeviceMessageLevel.Ok;
        }
    }
}
