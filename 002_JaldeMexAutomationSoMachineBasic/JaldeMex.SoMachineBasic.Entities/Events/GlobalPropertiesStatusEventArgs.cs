using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Events
{
    /// <summary>
    /// The new state of the project and application protection settings.
    /// </summary>
    public class GlobalPropertiesStatusEventArgs : EventArgs
    {
        public GlobalPropertiesStatusEventArgs(MessageLevel messageLevel)
        {
            MessageLevel = messageLevel;
        }

        public MessageLevel MessageLevel { get; private set; }
    }
}
