using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    /// <summary>
    /// <para>
    /// Custom control that represents the M1 = bus bar end icon.
    /// </para>
    /// </summary>
    public class CustomLadderEndTransition : Control
    {
        /// <summary>
        /// Only sets the default style key. The control's whole appearance comes from the theme
        /// style keyed on this type.
        /// </summary>
        static CustomLadderEndTransition()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof (CustomLadderEndTransition), new FrameworkPropertyMetadata(typeof (CustomLadderEndTransition)));
        }

        

    }
}
