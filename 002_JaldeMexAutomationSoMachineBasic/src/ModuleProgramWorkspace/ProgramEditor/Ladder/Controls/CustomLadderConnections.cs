/*
 * Ladder connections control that only registers its own type as default style key, so its look
 * comes from the matching theme style.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
	public class CustomLadderConnections : Control
	{
		static CustomLadderConnections()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomLadderConnections), new FrameworkPropertyMetadata(typeof(CustomLadderConnections)));
		}
	}
}
