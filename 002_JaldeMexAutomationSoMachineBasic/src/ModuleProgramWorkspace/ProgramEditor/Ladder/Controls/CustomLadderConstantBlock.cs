/*
 * Ladder constant block control with no behaviour; it registers its own type as default style key
 * so the matching style supplies its look.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
	public class CustomLadderConstantBlock : Control
	{
		static CustomLadderConstantBlock()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomLadderConstantBlock), new FrameworkPropertyMetadata(typeof(CustomLadderConstantBlock)));
		}

	}
}
