using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste
{
    /// <summary>
    /// Units put on the clipboard; the derived type tells which task they were copied from.
    /// The units are copies, so later changes to the originals do not reach the clipboard.
    /// </summary>
    public abstract class PouCopyPaste
    {
        protected PouCopyPaste(IEnumerable<PouBase> pous)
        {
            Pous = pous.Select(p => p.ClonePou()).ToList();
        }

        public IList<PouBase> Pous { get; private set; }
    }
}
