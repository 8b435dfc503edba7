/*
 * Container contract for function block parameters: it exposes its WPF element and accepts
 * parameter UI elements one at a time.
 */
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    public interface IFbParametersContainer
    {
        FrameworkElement UIElement { get; }
        void AddParameter(IFbParameterUIElement fbParameterElement);
    }
}
