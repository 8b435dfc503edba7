using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste
{
    /// <summary>
    /// Copies of rungs on the clipboard, in their order in the unit.
    /// </summary>
    public class RungCopyPaste
    {
        public RungCopyPaste(IEnumerable<RungEntity> rungs)
        {
            Rungs = rungs.OrderBy(r => r.RungIndex).Select(r => r.Clone()).ToList();
        }

        public IList<RungEntity> Rungs { get; private set; }
    }
}
