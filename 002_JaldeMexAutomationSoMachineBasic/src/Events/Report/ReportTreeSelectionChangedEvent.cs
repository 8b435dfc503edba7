/*
 * Prism event carrying the selected report tree item type and a report Guid; the type starts as
 * None, and the Guid stays Guid.Empty unless assigned.
 */
using Microsoft.Practices.Prism.Events;
using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Report
{
    public class ReportTreeSelectionChangeEvent : CompositePresentationEvent<ReportTreeSelectionChangeEventArgs>
    {

    }
    public class ReportTreeSelectionChangeEventArgs : EventArgs
    {
        public ReportTreeItemType ReportTreeItemType { get; set; }
        public Guid ReportGuid { get; set; }

        public ReportTreeSelectionChangeEventArgs()
        {
            ReportTreeItemType = ReportTreeItemType.None;
        }
    }
}
