/*
 * Control that adds no behaviour, only overriding the default style key with its own type so WPF
 * applies the style keyed by this class.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
	public class CustomLadderEndforOrConditions : Control
	{
		static CustomLadderEndforOrConditions()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomLadderEndforOrConditions), new FrameworkPropertyMetadata(typeof(CustomLadderEndforOrConditions)));
		}
	}
}
