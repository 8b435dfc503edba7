using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels.Events
{
    /// <summary>
    /// Published when the user asks to import or export the translations of the user labels.
    /// </summary>
    public class TranslationsImportExportRequestedEvent : CompositePresentationEvent<TranslationsImportExportRequestedEventArgs>
    {
    }
}
