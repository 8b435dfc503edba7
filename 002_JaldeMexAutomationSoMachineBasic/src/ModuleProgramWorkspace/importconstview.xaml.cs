/*
 * Code-behind for the constant import view; its constructor builds the XAML-defined content
 * through InitializeComponent.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
	/// <summary>
	/// Interaction logic for ImportConstView.xaml
	/// </summary>
	public partial class ImportConstView
	{
		#region Constructors

		public ImportConstView(Window owner)
		{
			this.InitializeComponent();
		}

		#endregion
	}
}
