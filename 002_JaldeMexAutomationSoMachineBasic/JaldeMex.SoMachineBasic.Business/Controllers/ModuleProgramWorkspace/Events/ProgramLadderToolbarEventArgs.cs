using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Events
{
    /// <summary>
    /// Asks the ladder toolbar to open the menu of a ladder action (from its keyboard shortcut).
    /// </summary>
    public class ProgramLadderToolbarEventArgs : EventArgs
    {
        public ProgramLadderToolbarEventArgs(LadderAction ladderAction)
        {
            LadderAction = ladderAction;
        }

        public LadderAction LadderAction { get; private set; }
    }
}
