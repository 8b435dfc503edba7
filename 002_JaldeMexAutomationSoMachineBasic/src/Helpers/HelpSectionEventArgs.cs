/*
 * Event data that carries the identifier of a help section.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers
{
    public class HelpSectionEventArgs : EventArgs
    {
        public string SectionId { get; set; }
    }
}
