using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste
{
    /// <summary>
    /// Units of the event tasks on the clipboard.
    /// </summary>
    public class EventPouCopyPaste : PouCopyPaste
    {
        public EventPouCopyPaste(IEnumerable<PouBase> pous)
            : base(pous)
        {
        }

        public IList<PouBase> EventPous
        {
            get { return Pous; }
        }
    }
}
