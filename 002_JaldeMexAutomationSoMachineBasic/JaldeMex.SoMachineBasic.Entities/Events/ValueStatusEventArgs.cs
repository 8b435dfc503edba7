using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Events
{
    /// <summary>
    /// The value an object was given and whether it is valid for that object.
    /// </summary>
    public class ValueStatusEventArgs : EventArgs
    {
        public ValueStatusEventArgs(string value, bool isValid)
        {
            Value = value;
            IsValid = isValid;
        }

        public string Value { get; private set; }

        public bool IsValid { get; private set; }
    }
}
