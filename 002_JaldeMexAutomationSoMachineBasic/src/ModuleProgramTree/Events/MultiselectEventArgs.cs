/*
 * Selection event data for a program-tree item that also records whether the selection was a
 * shift-select, with the flag false unless given; unlike the single-select form, it has no
 * constructor for ProgramTreeItemViewModel.
 */
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.Events
{
	public class MultiselectEventArgs : SelectEventArgs
	{
		public MultiselectEventArgs(PouTreeItemViewModel selectedItem, bool isShiftSelect = false)
			: base(selectedItem)
		{
			IsShiftSelect = isShiftSelect;
		}

		public MultiselectEventArgs(RungTreeItemViewModel selectedItem, bool isShiftSelect = false)
			: base(selectedItem)
		{
			IsShiftSelect = isShiftSelect;
		}

		public MultiselectEventArgs(WatchListTreeItemViewModel selectedItem, bool isShiftSelect = false)
			: base(selectedItem)
		{
			IsShiftSelect = isShiftSelect;
		}

		/// <summary>
		/// Set only by the constructors; the private setter keeps it read-only for receivers.
		/// </summary>
		public bool IsShiftSelect { get; private set; }
	}
}
