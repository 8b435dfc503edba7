/*
 * Holds a button caption and validates it every time it is set. A plain text longer than MaxLength
 * (9), or one for which IsSerializable reports a character, gets one error message and IsTextValid
 * becomes false. A caption marked IsLabel skips both checks. Messages is cleared and rebuilt on
 * each set, so it only ever describes the latest value.
 */
using System.Collections.Generic;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property
{
    /// <summary>
    /// The caption of a page button; a caption the display cannot show, or longer than the
    /// button, is invalid and keeps an error message.
    /// </summary>
    public class ButtonTextProperty : INotifyPropertyChanged
    {
        public const int MaxLength = 9;
        private string _value;
        private bool _isTextValid = true;

        public ButtonTextProperty(ApplicationOwnerType ownerType, string value)
        {
            OwnerType = ownerType;
            Messages = new List<DisplayMessage>();
            // The value is set through the property so the initial value is validated too. IsLabel
            // is still false at this point, so it is checked as plain text.
            Value = value;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ApplicationOwnerType OwnerType { get; private set; }

        /// <summary>
        /// True when the caption is the key of a user label rather than a plain text.
        /// </summary>
        public bool IsLabel { get; set; }

        public List<DisplayMessage> Messages { get; private set; }

        public string Value
        {
            get { return _value; }
            set
            {
                // A null value is stored as an empty string, so Validate can always read its
                // Length.
                _value = value ?? string.Empty;
                Raise("Value");
                // Validation runs after Value is raised, so a listener of Value still sees the
                // IsTextValid of the previous value until IsTextValid is raised.
                Validate();
            }
        }

        public bool IsTextValid
        {
            get { return _isTextValid; }
            private set
            {
                _isTextValid = value;
                Raise("IsTextValid");
            }
        }

        /// <summary>
        /// IsLabel is read only when this runs. Changing IsLabel alone does not re-validate; the
        /// next set of Value does.
        /// </summary>
        private void Validate()
        {
            Messages.Clear();
            // For example, a 10-character text gets the length error. The character check runs
            // only when the length passes, so there is at most one message.
            if (!IsLabel && _value.Length > MaxLength)
            {
                Messages.Add(new DisplayMessage(null, null, "The button text is longer than " + MaxLength + " characters", DeviceMessageLevel.Error));
            }
            else if (!IsLabel && _value.IsSerializable(false) != -1)
            {
                Messages.Add(new DisplayMessage(null, null, "The button text holds a character the display cannot show", DeviceMessageLevel.Error));
            }
            IsTextValid = Messages.Count == 0;
        }

        private void Raise(string name)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
