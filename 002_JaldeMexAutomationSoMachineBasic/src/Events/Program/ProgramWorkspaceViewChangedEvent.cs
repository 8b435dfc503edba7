/*
 * Prism events that route wrapped editor keyboard and mouse input to subscribers.
 */
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program
{
    public class ProgramEditorKeyEvent : CompositePresentationEvent<ProgramKeyEventArgs>
    { }

    public class ProgramEditorMouseEvent : CompositePresentationEvent<ProgramMouseEventArgs>
    {}
}
