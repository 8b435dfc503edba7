/*
 * Abstract base for program-tree selection event data. Each constructor sets exactly one of the
 * four item properties and leaves the other three null, so a receiver finds the kind of selected
 * item by checking which property is not null.
 */
using System;

using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.Events
{
	/// <summary>
	/// Constructors are protected, so only the single-select and multiselect forms can be created.
	/// </summary>
	public abstract class SelectEventArgs : EventArgs
	{
		protected SelectEventArgs(PouTreeItemViewModel selectedItem)
		{
			PouTreeItemViewModel = selectedItem;
		}

		protected SelectEventArgs(RungTreeItemViewModel selectedItem)
		{
			RungTreeItemViewModel = selectedItem;
		}

		protected SelectEventArgs(WatchListTreeItemViewModel selectedItem)
		{
			WatchListTreeItemViewModel = selectedItem;
		}

		protected SelectEventArgs(ProgramTreeItemViewModel selectedItem)
		{
			ProgramTreeItemViewModel = selectedItem;
		}

		public PouTreeItemViewModel PouTreeItemViewModel { get; private set; }
		public RungTreeItemViewModel RungTreeItemViewModel { get; private set; }
		public WatchListTreeItemViewModel WatchListTreeItemViewModel { get; private set; }
		public ProgramTreeItemViewModel ProgramTreeItemViewModel { get; private set; }
	}
}
