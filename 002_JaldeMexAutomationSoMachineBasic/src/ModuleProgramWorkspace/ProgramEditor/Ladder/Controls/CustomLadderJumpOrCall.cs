/*
 * Ladder control for a jump or call element with no behaviour of its own; its static constructor
 * only makes WPF apply the style keyed to this type.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    [ExcludeFromCodeCoverage]
    public class CustomLadderJumpOrCall : Control
    {
        static CustomLadderJumpOrCall()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof (CustomLadderJumpOrCall), new FrameworkPropertyMetadata(typeof (CustomLadderJumpOrCall)));
        }

       
    }
}
