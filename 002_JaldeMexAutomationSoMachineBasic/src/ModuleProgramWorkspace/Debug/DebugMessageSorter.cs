/*
 * Orders debug message view models for a grouped list. Sections with a higher SectionRank come
 * first, then entries are ordered by FirstGroupName, then SecondGroupName (both through
 * StringSorter), and finally by ascending Position; any argument that is not a
 * DebugMessageViewModel throws.
 */
using System;
using System.Collections;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Debug
{
	public class DebugMessageSorter : IComparer
	{
		#region Members

		readonly StringSorter _stringSorter;

		#endregion
		#region Constructors

		public DebugMessageSorter()
		{
			this._stringSorter = new StringSorter();
		}

		#endregion
		#region Methods

		public int Compare(object x, object y)
		{
			if (!(x is DebugMessageViewModel) || !(y is DebugMessageViewModel))
				throw new InvalidOperationException();

			var firstMessage = x as DebugMessageViewModel;
			var secondMessage = y as DebugMessageViewModel;

			// Rank sorts descending: if x has rank 1 and y has rank 3, this returns 1, so y is
			// placed first.
			if (firstMessage.SectionRank < secondMessage.SectionRank)
				return 1;

			if (firstMessage.SectionRank > secondMessage.SectionRank)
				return -1;

			int returnValue = this._stringSorter.Compare(firstMessage.FirstGroupName, secondMessage.FirstGroupName);

			if (returnValue == 0)
			{
				returnValue = this._stringSorter.Compare(firstMessage.SecondGroupName, secondMessage.SecondGroupName);

				if (returnValue == 0)
				{
					// Position is the last tie-break once both group names compare equal.
					if (firstMessage.Position < secondMessage.Position)
						return -1;

					if (firstMessage.Position > secondMessage.Position)
						return 1;

					return 0;
				}
			}

			return returnValue;
		}

		#endregion
	}
}
