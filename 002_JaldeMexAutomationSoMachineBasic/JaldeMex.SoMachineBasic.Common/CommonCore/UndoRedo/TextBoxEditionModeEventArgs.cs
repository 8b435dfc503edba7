using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo
{
    /// <summary>
    /// A text edition starting (EditionMode true) or ending, and what is being edited.
    /// </summary>
    public class TextBoxEditionModeEventArgs : EventArgs
    {
        public TextBoxEditionModeEventArgs(bool editionMode, SuspendReason suspendReason)
        {
            EditionMode = editionMode;
            SuspendReason = suspendReason;
        }

        public bool EditionMode { get; private set; }

        public SuspendReason SuspendReason { get; private set; }
    }
}
