/*
 * Code-behind for the constant export view; its constructor builds the XAML-defined content
 * through InitializeComponent.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
	/// <summary>
	/// Interaction logic for ExportConstView.xaml
	/// </summary>
	public partial class ExportConstView
	{
		#region Constructors

		public ExportConstView(Window owner)
		{
			this.InitializeComponent();
		}

		#endregion
	}
}
