using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste
{
    /// <summary>
    /// Grafcet units of the MAST task on the clipboard.
    /// </summary>
    public class MastGrafcetPouCopyPaste : PouCopyPaste
    {
        public MastGrafcetPouCopyPaste(IEnumerable<PouBase> pous)
            : base(pous)
        {
        }

        public IList<PouBase> GrafcetPous
        {
            get { return Pous; }
        }
    }
}
