/*
 * Template function block control for ladder init that only registers its own type as default
 * style key, leaving its whole appearance to that style.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
	public class CustomLadderInitTemplateFunctionBlock : Control
	{
		static CustomLadderInitTemplateFunctionBlock()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomLadderInitTemplateFunctionBlock), new FrameworkPropertyMetadata(typeof(CustomLadderInitTemplateFunctionBlock)));
		}

	}
}
