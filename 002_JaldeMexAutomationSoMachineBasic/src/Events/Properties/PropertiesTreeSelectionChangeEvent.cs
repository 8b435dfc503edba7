/*
 * Prism event carrying the properties tree item type now selected; the parameterless constructor
 * sets None, so a publisher that leaves the property unset reports no item.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Properties
{
    public class PropertiesTreeSelectionChangeEvent : CompositePresentationEvent<PropertiesTreeSelectionChangeEventArgs>
    {

    }

    public class PropertiesTreeSelectionChangeEventArgs : EventArgs
    {
        public PropertiesTreeItemType PropertiesTreeItemType { get; set; }

        public PropertiesTreeSelectionChangeEventArgs()
        {
            PropertiesTreeItemType = PropertiesTreeItemType.None;
        }
    }
}
