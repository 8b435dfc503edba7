/*
 * Declares a Prism aggregated event that carries the commissioning tree item type now selected;
 * the args start at None, so a publisher that sets nothing reports no selection.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning
{
    public class CommissioningTreeSelectionChangeEvent : CompositePresentationEvent<CommissioningTreeSelectionChangeEventArgs>
    {

    }

    public class CommissioningTreeSelectionChangeEventArgs : EventArgs
    {
        public CommissioningTreeItemType CommissioningTreeItemType { get; set; }

        public CommissioningTreeSelectionChangeEventArgs()
        {
            CommissioningTreeItemType = CommissioningTreeItemType.None;
        }
    }
}
