using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels.Events
{
    /// <summary>
    /// Published when the multilingual support of the display is turned on or off.
    /// </summary>
    public class MultilingualSupportEnabledChangedEvent : CompositePresentationEvent<MultilingualSupportEnabledChangedEventArgs>
    {
    }
}
