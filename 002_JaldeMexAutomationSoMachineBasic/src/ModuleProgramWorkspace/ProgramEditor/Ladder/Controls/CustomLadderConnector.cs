/*
 * Ladder connector control whose sole code sets its type as default style key, taking its whole
 * appearance from the keyed style.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
	public class CustomLadderConnector : Control
	{
		static CustomLadderConnector()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomLadderConnector), new FrameworkPropertyMetadata(typeof(CustomLadderConnector)));
		}

	}
}
