using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Events
{
    /// <summary>
    /// The worst message level of the display application after a change.
    /// </summary>
    public class DisplayStatusEventArgs : EventArgs
    {
        public DisplayStatusEventArgs(DeviceMessageLevel messageLevel)
        {
            MessageLevel = messageLevel;
        }

        public DeviceMessageLevel MessageLevel { get; private set; }
    }
}
