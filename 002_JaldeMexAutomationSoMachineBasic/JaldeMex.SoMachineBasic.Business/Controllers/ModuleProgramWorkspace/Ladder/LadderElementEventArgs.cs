/*
 * Event data holding the list passed to the constructor, stored as the same reference. The private
 * setter keeps handlers from assigning another list.
 */
using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder
{
    /// <summary>
    /// The ladder elements that were added, moved or removed.
    /// </summary>
    public class LadderElementEventArgs : EventArgs
    {
        public LadderElementEventArgs(IList<LadderElementViewModel> ladderElements)
        {
            LadderElements = ladderElements;
        }

        public IList<LadderElementViewModel> LadderElements { get; private set; }
    }
}
