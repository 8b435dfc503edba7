using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste
{
    /// <summary>
    /// The unit of the FAST task on the clipboard.
    /// </summary>
    public class PeriodicPouCopyPaste : PouCopyPaste
    {
        public PeriodicPouCopyPaste(IEnumerable<PouBase> pous)
            : base(pous)
        {
        }

        public IList<PouBase> PeriodicPous
        {
            get { return Pous; }
        }
    }
}
