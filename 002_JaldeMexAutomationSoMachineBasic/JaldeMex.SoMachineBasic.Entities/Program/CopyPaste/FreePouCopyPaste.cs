/*
 * Wraps free POUs for the clipboard; the constructor hands them to the base class, and FreePous
 * only returns whatever the inherited Pous returns.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste
{
    /// <summary>
    /// Free units (subroutines) on the clipboard.
    /// </summary>
    public class FreePouCopyPaste : PouCopyPaste
    {
        public FreePouCopyPaste(IEnumerable<PouBase> pous)
            : base(pous)
        {
        }

        public IList<PouBase> FreePous
        {
            get { return Pous; }
        }
    }
}
