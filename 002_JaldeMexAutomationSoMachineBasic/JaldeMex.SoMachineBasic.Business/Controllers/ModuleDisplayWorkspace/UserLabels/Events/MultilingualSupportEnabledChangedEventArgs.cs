/*
 * Carries the new on or off state of multilingual support to listeners. The value is fixed when
 * the object is constructed.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels.Events
{
    public class MultilingualSupportEnabledChangedEventArgs : EventArgs
    {
        public MultilingualSupportEnabledChangedEventArgs(bool multilingualSupportEnabled)
        {
            MultilingualSupportEnabled = multilingualSupportEnabled;
        }

        public bool MultilingualSupportEnabled { get; private set; }
    }
}
