/*
 * Selection event data for one program-tree item; it adds nothing to the base beyond a public
 * constructor for each of the four item kinds.
 */
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.Events
{
	public class SingleSelectEventArgs : SelectEventArgs
	{
		public SingleSelectEventArgs(PouTreeItemViewModel selectedItem)
			: base(selectedItem)
		{
		}

		public SingleSelectEventArgs(RungTreeItemViewModel selectedItem)
			: base(selectedItem)
		{
		}

		public SingleSelectEventArgs(WatchListTreeItemViewModel selectedItem)
			: base(selectedItem)
		{
		}

		public SingleSelectEventArgs(ProgramTreeItemViewModel selectedItem)
			: base(selectedItem)
		{
		}
	}
}
