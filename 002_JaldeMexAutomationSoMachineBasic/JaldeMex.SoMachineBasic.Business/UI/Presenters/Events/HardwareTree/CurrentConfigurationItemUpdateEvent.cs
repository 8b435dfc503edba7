/*
 * A Prism event, published and subscribed through the event aggregator, that carries
 * CurrentConfigurationItemUpdateEventArgs.
 */
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree
{
    public class CurrentConfigurationItemUpdateEvent : CompositePresentationEvent<CurrentConfigurationItemUpdateEventArgs>
    {
    }
}
