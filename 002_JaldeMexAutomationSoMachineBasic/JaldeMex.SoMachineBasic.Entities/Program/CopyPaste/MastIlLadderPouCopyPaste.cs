using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste
{
    /// <summary>
    /// IL/Ladder units of the MAST task on the clipboard.
    /// </summary>
    public class MastIlLadderPouCopyPaste : PouCopyPaste
    {
        public MastIlLadderPouCopyPaste(IEnumerable<PouBase> pous)
            : base(pous)
        {
        }
    }
}
