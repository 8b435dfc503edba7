/*
 * Assembly-internal Prism event carrying two flags and an IlLadderController reference; the
 * properties are plain settable values defaulting to false and null.
 */
using Microsoft.Practices.Prism.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program
{
    class ProgramTreeShiftSelectionEvent : CompositePresentationEvent<ProgramTreeShiftSelectionEventArgs>
    { }

    class ProgramTreeShiftSelectionEventArgs: EventArgs
    {
        public bool IsRungsCollection { get; set; }

        public bool RemoveCollectionChanged { get; set; }

        public IlLadderController IlLadderController { get; set; }
    }
}
