using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Events
{
    /// <summary>
    /// The new worst message level of the program check.
    /// </summary>
    public class ProgramStatusEventArgs : EventArgs
    {
        public ProgramStatusEventArgs(MessageLevel messageLevel)
        {
            MessageLevel = messageLevel;
        }

        public MessageLevel MessageLevel { get; private set; }
    }
}
