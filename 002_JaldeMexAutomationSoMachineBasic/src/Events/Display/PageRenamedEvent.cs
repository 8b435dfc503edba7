/*
 * Internal Prism event announcing a page rename with the previous and the new name; both stay null
 * unless set.
 */
using Microsoft.Practices.Prism.Events;
using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display
{
    internal class PageRenamedEvent : CompositePresentationEvent<PageRenamedEventArgs>
    {

    }
    public class PageRenamedEventArgs : EventArgs
    {
        public string OldName { get; set; }
        public string NewName { get; set; }
    }
}
