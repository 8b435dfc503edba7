/*
 * Prism event publishing a local offset to bring grid content into view.
 */
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program
{
    public class VirtualizingGridBringIntoViewEvent : CompositePresentationEvent<VirtualizingGridBringIntoViewArgs>
    { }
}
